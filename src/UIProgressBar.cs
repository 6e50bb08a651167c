/*
 * Shows a fraction by setting the x scale, so 0.5 halves the bar's width; the value starts at 1.
 */
using UnityEngine;

public class UIProgressBar : MonoBehaviour {

	private float percentage = 1;

	public float Percentage {
		get { return percentage; }
		set {
			percentage = value;
			transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z);
		}
	}
}
