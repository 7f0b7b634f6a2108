// Stand-in for Unity's navigation (UnityEngine.AI.NavMeshAgent): plain state; the game moves its
// monsters itself, so the agent keeps its speed and destination and steers nothing.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
    }
}
