// Stand-in for the Spine animation runtime's namespaces, which CarParkGameRule.cs imports and does not use.
namespace Spine.Unity { }
