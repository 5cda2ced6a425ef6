// Stand-in for two imported namespaces the scripts use nothing from: DialogueManager and velvara.smooth.twitter.
namespace DialogueManager
{
    internal class DialoguePlaceholder
    {
    }
}

namespace velvara.smooth.twitter
{
    internal class TwitterPlaceholder
    {
    }
}
