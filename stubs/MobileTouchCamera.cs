// Stand-in for the touch-camera plugin's BitBenderGames.MobileTouchCamera: the component that
// pans the main camera by touch; the game only turns it on and off.
namespace BitBenderGames
{
    public class MobileTouchCamera : UnityEngine.MonoBehaviour { }
}
