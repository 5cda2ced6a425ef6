/*
 * Runs the tutorial as a series of stop points. Start sorts the tagged stop points by sibling
 * order and places the tutorial items next to them. Each frame in Update, the player walks until
 * it reaches the current stop point, then stops, shows that step's panel and waits for the action
 * that step needs. triggerNextStep moves on to the next point and gets the player walking again.
 * Step 5 moves on by itself after a delay. Step 6 ends the tutorial.
 */
using UnityEngine;
using System.Collections;

public class TutorialPlayerController : PlatformerCharacter2D
{
    TutorialSequincer tutorialSequincer;
    private int currentStopPoint = 0;
    BoxCollider2D tutorialEnemy;
    GameObject tutorialCoin;
    /// <summary>
    /// Each slot index is a tutorial step number.
    /// </summary>
    GameObject[] stopPoints = new GameObject[7];

    private new void Start()
    {
        tutorialSequincer = GetComponent<TutorialSequincer>();
        GameObject[] temporaryGroup = new GameObject[stopPoints.Length];
        temporaryGroup = GameObject.FindGameObjectsWithTag("TutorialStopingPoint");
        // This finds the lowest sibling index among the stop points. Example: siblings 3 to 9 give
        // startingIndex 3, and they are stored in slots 0 to 6.
        int startingIndex = -1;
        for(int counter = 0; counter < temporaryGroup.Length; counter++)
        {
            if(temporaryGroup[counter].transform.GetSiblingIndex() < startingIndex || startingIndex == -1)
            {
                startingIndex = temporaryGroup[counter].transform.GetSiblingIndex();
            }
        }
        for (int counter = 0; counter < temporaryGroup.Length; counter++)
        {
            // The stop points must be contiguous siblings, with no more than seven of them, or
            // this index goes out of range.
            stopPoints[temporaryGroup[counter].transform.GetSiblingIndex()-startingIndex] = temporaryGroup[counter];
        }
        tutorialEnemy = tutorialSequincer.enemyToKill.GetComponent<BoxCollider2D>();
        // The coin, pinecone and enemy are placed relative to stop points 4, 1 and 3, so all three
        // must exist.
        tutorialSequincer.tutorialCoin.gameObject.transform.position = stopPoints[4].transform.position + new Vector3(1.0f, 18.0f, 0.0f);
        tutorialSequincer.tutorialPinecone.gameObject.transform.position = stopPoints[1].transform.position + new Vector3(3.0f, 15.0f, 0.0f);
        tutorialEnemy.gameObject.transform.position = stopPoints[3].gameObject.transform.position + new Vector3(40.0f, -3.0f, 0.0f);
        // The base Start runs only after all stop points and objects have been placed.
        base.Start();
    }

    new void Update()
    {
        // The step becomes active once the player's x reaches the current stop point's x. Until
        // then, the else branch keeps any moving player at speed 2.
        if (stopPoints[currentStopPoint] != null && transform.position.x >= stopPoints[currentStopPoint].transform.localPosition.x)
        {
            if(speed < 0.001)
            {
                base.Update();
            }
            // stepDesignated makes sure each step's panel is shown only once, and only after the
            // player has stopped.
            if (!tutorialSequincer.stepDesignated && speed == 0)
            {
                tutorialSequincer.designateStep(currentStopPoint);
            }
            if (speed > 0)
            {
                ChangeSpeed(0);
            }
            switch (currentStopPoint)
            {
                case 0:
                    if (m_Jump)
                    {
                        triggerNextStep();
                    }
                    break;
                case 1:
                    if (doubleJump)
                    {
                        triggerNextStep();
                    }
                    break;
                case 2:
                    if (throwing)
                    {
                        triggerNextStep();
                        // The enemy is turned on 2 seconds after the throw step is done.
                        StartCoroutine(WaitAndSetActive(tutorialEnemy.gameObject, 2));
                    }
                    break;
                case 3:
                    // Step 3 is complete once the enemy's collider has been disabled.
                    if (!tutorialEnemy.enabled)
                    {
                        triggerNextStep();
                    }
                    break;
                case 6:
                    if (throwing || m_Jump)
                    {
                        tutorialSequincer.stepDesignated = false;
                        tutorialSequincer.disableActivePanel();
                        tutorialSequincer.endTutorial();
                    }
                    break;
            }
        }
        else
        {
            if(speed > 0.1)
            {
                ChangeSpeed(2.0f);
            }
        }
    }

    IEnumerator WaitAndSetActive(GameObject obj, int time)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(true);
    }

    /// <summary>
    /// The empty body means collisions here skip all of the base class's handling.
    /// </summary>
    protected override void OnCollisionEnter2D(Collision2D other)
    {
    }

    /// <summary>
    /// Plays sound 7 and hides the current panel. If there is another stop point, it moves on to it
    /// and sets speed to 2 so the player starts walking again; on the last stop point it ends the
    /// tutorial.
    /// </summary>
    public void triggerNextStep()
    {
        AudioRecycler.playSound(7, 1f);
        tutorialSequincer.disableActivePanel();
        if (currentStopPoint < stopPoints.Length-1)
        {
            currentStopPoint++;
            speed = 2.0f;
        }
        else
        {
            tutorialSequincer.endTutorial();
        }
        // Reaching step 5 starts waitToWalk, which moves on to step 6 after 7 seconds with no
        // input from the player.
        if(currentStopPoint == 5)
        {
            StartCoroutine(waitToWalk());
        }
    }
    IEnumerator waitToWalk()
    {
        yield return new WaitForSeconds(7.0f);
        triggerNextStep();
    }
}
