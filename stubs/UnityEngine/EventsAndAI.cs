// Stand-in for the engine's event and navigation modules (UnityEngine.Events.UnityEvent,
// UnityEngine.AI.NavMeshAgent): listeners called in order; an agent with only its enabled flag.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction ();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction> ();

        public void AddListener (UnityAction call) { listeners.Add (call); }

        public void Invoke ()
        {
            foreach (UnityAction call in listeners.ToArray ()) call ();
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour { }
}
