/*
 * Lowers the health bar by 0.05 per collision, never below 0.05.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthController : MonoBehaviour {

	public Image HealthBar;
	float amount = 0.05f;

	void OnCollisionEnter(Collision other) {
		if (HealthBar.fillAmount > 0.05f) {
			HealthBar.fillAmount -= amount;
		}
	}
}
