// Stand-in for the namespace UnityEngine.Rendering, which the game only names in a using.
namespace UnityEngine.Rendering
{
}
