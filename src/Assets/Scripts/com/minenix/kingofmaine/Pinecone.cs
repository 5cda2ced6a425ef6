/*
 * Runs a collectible pinecone with two states set through setState. As PROP it is a solid physics
 * body. Touching the Player switches it to FLYING, which tweens it toward the shared uiPinecone
 * object, adds its value to the local score and hides it 0.7 seconds later. spew instead launches
 * it from the character's position, and fizzle then shrinks it away.
 */
using System.Collections;
using UnityEngine;

namespace com.minenix.kingofmaine
{
    public class Pinecone : MonoBehaviour
    {
        [SerializeField]
        public int value = 1; //how many points is the pinecone worth?

        private Rigidbody2D rb;
        private Collider2D col;
        /// <summary>
        /// Shared by every pinecone; the first Start that finds it null looks it up by tag.
        /// </summary>
        private static GameObject UI_PINECONE = null;
        private string powerHit;
        private float t;
        private PineconeState state;
        private Vector3 lastCamera;
        private Camera mainCamera;

        void Awake()
        {
            rb = GetComponent<Rigidbody2D>();   
        }

        void Start()
        {

            if (UI_PINECONE == null)
            {
                UI_PINECONE = GameObject.FindGameObjectWithTag("uiPinecone");
            }
            lastCamera = Camera.main.transform.position;
            col = GetComponent<Collider2D>();
            mainCamera = Camera.main;
        }

        void OnBecameInvisible()
        {
        }

        public void setState(PineconeState state)
        {
            this.state = state;
            // Cancels any running tween on this object before the new state starts its own.
            iTween.Stop(gameObject);
            if (state == PineconeState.FLYING)
            {
                gameObject.layer = LayerMask.NameToLayer("Default");
                gameObject.MoveBy(UI_PINECONE.transform.position - gameObject.transform.position, 2, 0, EaseType.easeOutBounce);
                // With the collider off it cannot trigger again while flying.
                col.enabled = false;
                transform.eulerAngles = Vector3.zero;
                StartCoroutine(exitFlyState());
            }
            if (state == PineconeState.PROP)
            {
                col.enabled = true;
                col.isTrigger = false;
                rb.isKinematic = false;
            }
        }

        public void spew()
        {
            // Integer Random.Range excludes the max, so x is -10 to 9 and y is 30 to 39.
            rb.velocity = new Vector2(Random.Range(-10, 10), Random.Range(30, 40));
            // The torque impulse falls between -45 and 42.
            rb.AddTorque(Random.Range(-15, 15) * 3, ForceMode2D.Impulse);
            transform.position = PlatformerCharacter2D.currentPosition;
            fizzle();
        }

        private IEnumerator exitFlyState()
        {
            // Score is added as soon as the flight begins, before the wait.
            Score.AddLocalPinecones(value);
            yield return new WaitForSeconds(.7f);
            gameObject.SetActive(false);
        }

        void Update()
        {
            if (state == PineconeState.FLYING)
            {
                // Adding the camera's movement since the last frame keeps the pinecone fixed on
                // screen during its tween. lastCamera is refreshed every frame in any state, so
                // the delta covers only one frame.
                transform.position += Camera.main.transform.position - lastCamera;
            }

            lastCamera = mainCamera.transform.position;
        }

        public void OnTriggerEnter2D(Collider2D other)
        {
            if (state == PineconeState.PROP && other.gameObject.tag == "Player")
            {
                setState(PineconeState.FLYING);
                // The sound depends on value: 1 plays clip 0 and 10 plays clip 1. 25 plays 34 and
                // 2 and hides the first child, and 100 plays 2 plus one of 30 to 33. Any other
                // value plays nothing.
                GameManager.IncrementPinecone();
                // play get pinecone sound
                if (value == 1)
                {
                    AudioRecycler.playSound(0);
                }
                else if (value == 10)
                {
                    AudioRecycler.playSound(1);
                }
                else if (value == 25)
                {
                    AudioRecycler.playSound(34, .5f);
                    AudioRecycler.playSound(2);
                    transform.GetChild(0).gameObject.SetActive(false);
                }
                else if (value == 100)
                {
                    AudioRecycler.playSound(2);
                    switch (UnityEngine.Random.Range(0, 4))
                    {
                        case 0:
                            AudioRecycler.playSound(30);
                            break;
                        case 1:
                            AudioRecycler.playSound(31);
                            break;
                        case 2:
                            AudioRecycler.playSound(32);
                            break;
                        case 3:
                            AudioRecycler.playSound(33);
                            break;
                    }
                }
            }
        }

        public void fizzle()
        {
            StartCoroutine(fizzleEnum());
        }

        private IEnumerator fizzleEnum()
        {
            // Each step removes a twentieth of the starting x scale, so a scale of 1 drops by 0.05
            // every 0.03 s and ends after about 19 steps.
            float fizzlin = transform.localScale.x / 20;
            Vector3 reduction = new Vector3(fizzlin, fizzlin, fizzlin);
            // Waits 1 to 2.999 seconds before shrinking.
            yield return new WaitForSeconds(Random.Range(1000, 3000) / 1000f);
            while (transform.localScale.x > .05)
            {
                transform.localScale -= reduction;
                yield return new WaitForSeconds(.03f);
            }
            gameObject.SetActive(false);
        }
    }
}
