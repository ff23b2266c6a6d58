/*
 * Sets the render queue of this renderer's materials from m_queues in order, stopping at the
 * shorter array; by default the first material gets 3000.
 */
using UnityEngine;

[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {

	protected void Awake() {
		Material[] materials = GetComponent<Renderer>().materials;
		for(int i=0; i<materials.Length && i<m_queues.Length; i++) {
			materials[i].renderQueue = m_queues[i];
		}
	}

	[SerializeField]
	protected int[] m_queues = new int[]{3000};

}
