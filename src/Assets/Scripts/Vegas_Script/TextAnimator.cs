/*
 * Left-pads a value with a fill character up to a minimum length and shows it in a UI Text. Awake
 * fills in the Text and Animator from the same object when they are not set in the Inspector, so
 * Animate depends on Awake having run. Subclasses can override Animate.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAnimator : MonoBehaviour
{
    [SerializeField]
    protected Text text;

    [SerializeField]
    protected Animator anim;

    [SerializeField]
    private char fillCharacter = '0';

    [SerializeField]
    private int standardLength = 5;

    public void Awake()
    {
        if (text == null)
        {
            text = gameObject.GetComponent<Text>();
        }
        if (anim == null)
        {
            anim = gameObject.GetComponent<Animator>();
        }
        if (text == null)
        {
            Debug.LogError("Can't find a text object to modify on " + gameObject.name + ":" + gameObject.tag);
        }
    }

    private void Start()
    {
    }

    public virtual void Animate(string newValue)
    {
        if (newValue.Length < standardLength)
        {
            // With fill '0' and length 5, "42" becomes "00042"; strings of 5 or more characters
            // pass through unchanged.
            while (newValue.Length < standardLength)
            {
                newValue = "" + fillCharacter + newValue;
            }
        }
        text.text = newValue;
    }
}
