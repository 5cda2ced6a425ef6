 /*
  * Empty MonoBehaviour that imports DialogueManager but defines no members.
  */
 using UnityEngine;
using DialogueManager;

public class DialogueController : MonoBehaviour { }
