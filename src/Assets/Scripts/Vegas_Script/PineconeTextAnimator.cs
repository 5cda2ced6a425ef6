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
        int num = int.Parse(text.text);
        int num2 = int.Parse(newValue);
        if (num != 0 && Math.Abs(num - num2) < 101)
        {
            StartCoroutine(changeValue(num, num2));
        }
        else
        {
            changeValueImmediately(num2);
        }
    }

    private IEnumerator changeValue(int prevCount, int newCount)
    {
        anim.SetInteger("pinecones", newCount);
        if (canArrow && newCount > 99)
        {
            canArrow = false;
        }
        int num = Math.Abs(newCount - prevCount);
        float timeToWait = 0.5f / (float)num;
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
