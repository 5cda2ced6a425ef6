/*
 * Pinecone counter text that steps through each value between the old and new number instead of
 * jumping. Animate reads the current text as an integer and cancels any running count. It then
 * either starts changeValue or writes the value at once; both paths hand each string to the base
 * TextAnimator.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PineconeTextAnimator : TextAnimator
{
    private bool canArrow
    {
        get
        {
            return anim.GetBool("CanArrow");
        }
        set
        {
            anim.SetBool("CanArrow", value);
        }
    }

    private void Start()
    {
    }

    public override void Animate(string newValue)
    {
        StopAllCoroutines();
        int prevCount = int.Parse(text.text);
        int newCount = int.Parse(newValue);
        // Counts step by step only from a nonzero value and for changes under 101. For example, 0
        // to 5 or 20 to 200 is set at once.
        if (prevCount != 0 && Math.Abs(prevCount - newCount) < 101)
        {
            StartCoroutine(changeValue(prevCount, newCount));
        }
        else
        {
            changeValueImmediately(newCount);
        }
    }

    private IEnumerator changeValue(int prevCount, int newCount)
    {
        anim.SetInteger("pinecones", newCount);
        // The animator's CanArrow flag is cleared once the new count passes 99.
        if (canArrow && newCount > 99)
        {
            canArrow = false;
        }
        int steps = Math.Abs(newCount - prevCount);
        // Spreads the count over about half a second: 10 to 15 gives 5 steps of 0.1 s and shows 10
        // through 15, both ends included.
        float timeToWait = 0.5f / steps;
        if (newCount < prevCount)
        {
            while (prevCount >= newCount)
            {
                base.Animate("" + prevCount);
                yield return new WaitForSeconds(timeToWait);
                prevCount--;
            }
        }
        else
        {
            while (prevCount <= newCount)
            {
                base.Animate("" + prevCount);
                yield return new WaitForSeconds(timeToWait);
                prevCount++;
            }
        }
    }

    private void changeValueImmediately(int newCount)
    {
        base.Animate("" + newCount);
    }

    public bool IsDivisble(int x, int n)
    {
        return x % n == 0;
    }
}
