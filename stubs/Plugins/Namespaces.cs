// Stand-in for an imported namespace the scripts use nothing from: DialogueManager.
namespace DialogueManager
{
    internal class DialoguePlaceholder
    {
    }
}
