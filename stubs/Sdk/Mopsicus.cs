// Stand-in for the Mopsicus InfiniteScroll UI package: the namespace only, which SceneMain names in a using.
namespace Mopsicus.InfiniteScroll { internal class NamespaceOfTheUsing { } }
