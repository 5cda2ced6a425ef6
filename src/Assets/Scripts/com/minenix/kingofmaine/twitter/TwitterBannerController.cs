/*
 * Scrolls a banner built from two text slots that both move left every frame at speed. A coroutine
 * fetches tweets into the current slot and waits the time that slot takes to scroll its own
 * measured width. It then parks the other slot just to its right, swaps slots and repeats. The
 * pointer field picks the current slot for every helper.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;

namespace com.minenix.kingofmaine.twitter
{
    public class TwitterBannerController : MonoBehaviour
    {
        [SerializeField] private GameObject firstTextObj;
        [SerializeField] private GameObject secondTextObj;
        [SerializeField] private Text firstText;
        [SerializeField] private Text secondText;
        [SerializeField] private float speed = 1f;
        private float width;
        /// <summary>
        /// 0 selects the first text and object and 1 the second; starting at 1 means the first
        /// fetch fills the second slot.
        /// </summary>
        private int pointer = 1;
        private void Start()
        {
            next();
        }

        private IEnumerator populateTweets()
        {
            yield return new WaitForEndOfFrame();
            var tweets = new CoroutineWithData(this, Twitter.getTweets());
            yield return tweets.coroutine;
            var newText = ((TwitterFeed)tweets.result).ToString();
            getText().text = newText;
            // An empty or unmeasurable message gives 0 and ends the loop for good, with no further
            // fetches.
            width = CalculateLengthOfMessage(getText());
            if (width == 0)
                yield break;
            // Waits width divided by speed seconds, e.g. width 600 at speed 2 waits 300 seconds
            // before the next slot is placed.
            yield return new WaitForSeconds(width / speed);
            getOtherGameobject().transform.position = getGameobject().transform.position + Vector3.right * width;
            // Toggles between 0 and 1, so the slots alternate.
            pointer = 1 - pointer;
            next();
        }

        private void next()
        {
            StartCoroutine(populateTweets());
        }
        

        private Text getText()
        {
            return pointer == 0 ? firstText : secondText;
        }

        private GameObject getGameobject()
        {
            return pointer == 0 ? firstTextObj : secondTextObj;
        }

        private GameObject getOtherGameobject()
        {
            return pointer == 0 ? secondTextObj : firstTextObj;
        }

        private void shiftLeft()
        {
            firstTextObj.transform.position += Vector3.left * speed * Time.deltaTime;
            secondTextObj.transform.position += Vector3.left * speed * Time.deltaTime;
        }

        private void Update()
        {
            shiftLeft();
        }

        /// <summary>
        /// Adds each character's glyph width at the text's font size; a character whose lookup
        /// throws is logged and adds nothing to the total.
        /// </summary>
        private int CalculateLengthOfMessage(Text text)
        {
            int totalLength = 0;

            Font myFont = text.font;
            CharacterInfo characterInfo = new CharacterInfo();

            char[] arr = text.text.ToCharArray();

            foreach (char c in arr)
            {
                try
                {
                    myFont.GetCharacterInfo(c, out characterInfo, text.fontSize);
                    totalLength += characterInfo.glyphWidth;
                }
                catch (Exception e)
                {
                    Debug.LogWarning("'" + c + "'");
                    Debug.LogWarning(e.Message);
                }
            }

            return totalLength;
        }

    }
}
