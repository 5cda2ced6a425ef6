/*
 * Fetches a JSON feed of tweets, parses it into TwitterFeed, Tweet and TwitterUser, shuffles the
 * order, and yields the feed as the coroutine's last value. Start runs the fetch but does not use
 * its result. ToString joins each author and text into one long line separated by spaces.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using System.Security.Cryptography;
using System;
using System.Collections.Generic;

namespace com.minenix.kingofmaine.twitter
{
    [System.Serializable]
    public class TwitterFeed
    {
        /// <summary>
        /// The field names must match the JSON keys, because JsonUtility maps data by field name.
        /// </summary>
        public Tweet[] statuses;


        public TwitterFeed()
        {
        }

        public override string ToString()
        {
            string text = string.Empty;
            foreach (Tweet tweet in statuses)
            {
                // Each tweet is followed by a wide run of spaces, which pads the gap between
                // tweets on the single line.
                text += tweet.user.name + " said: " + tweet.text + "              ";
            }
            return text;
        }

        /// <summary>
        /// Shuffles the tweets by making 20 swaps between random positions. A swap where both
        /// positions match changes nothing, and an empty list skips the loop entirely.
        /// </summary>
        public void randomize()
        {
            Tweet currentTweet;
            for(int a=0;a<20 && statuses.Length>0;a++)
            {
                int r1 = UnityEngine.Random.Range(0,statuses.Length);
                int r2 = UnityEngine.Random.Range(0,statuses.Length);
                currentTweet = statuses[r1];
                statuses[r1] = statuses[r2];
                statuses[r2] = currentTweet;
            }
        }
    }

    [System.Serializable]
    public class Tweet
    {
        public string text;
        public string created_at;
        public TwitterUser user;

        public Tweet()
        {

        }
    }

    [System.Serializable]
    public class TwitterUser
    {
        public string name;

        public TwitterUser()
        {

        }
    } 

    public class Twitter : MonoBehaviour {

        public Twitter()
        {

        }

        public void Start()
        {
            StartCoroutine(getTweets());
        }

        public static IEnumerator getTweets()
        {
            WWW www = new WWW("http://server.example/twitter.php");
            yield return www;
            // The feed is parsed, shuffled and then yielded, so a caller wrapping this coroutine
            // receives it as the result.
            TwitterFeed feed = JsonUtility.FromJson<TwitterFeed>(www.text);
            feed.randomize();
            yield return feed;
        }
    }
}
