/*
 * Shows a multiplier label such as x1.5, and destroys its own game object once it has existed for
 * m_lifeSpan seconds.
 */
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

public class MultiplierText : BaseBehaviour {
	#region Constants

	private const string MULTIPLIER_STRING = "x";

	#endregion

	// Member Variables
	[SerializeField] private Text m_text;
	[SerializeField] private float m_lifeSpan;

	private float m_lifeTime;
	private Vector3 m_risingVelocity;
	
	// Methods
	protected override void Start() {}

	protected override void Update() {
		// Lifetime is counted in scaled frame time, so the label's life is extended while the game
		// is paused with timeScale at zero.
		m_lifeTime += Time.deltaTime;

		if (m_lifeTime >= m_lifeSpan) {
			Destroy(gameObject);
		}
	}

	public void SetMultiplier(float multiplier) {
		// The 0.# format keeps at most one decimal, so 2 gives x2, 1.5 gives x1.5 and 1.26 gives
		// x1.3.
		m_text.text = MULTIPLIER_STRING + string.Format("{0:0.#}", multiplier);
	}
}
