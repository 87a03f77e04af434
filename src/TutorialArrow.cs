using UnityEngine;

public class TutorialArrow : MonoBehaviour
{
	private RectTransform rect;
	private float initialY;
	private float offsetY;
	private int direction;
	private float x;
    // Start is called before the first frame update
    void Start()
    {
		rect = (RectTransform) this.transform;
		initialY = rect.anchoredPosition.y;
		offsetY = 0;
		direction = 1;
		x = rect.anchoredPosition.x;
    }
    
    // Update is called once per frame
    void Update()
    {
		// Unscaled time keeps the arrow moving while the tutorial sets timeScale to 0. At 15 units
		// per second it covers the 20-unit range in about 1.33 s each way.
		offsetY += direction * 15 * Time.unscaledDeltaTime;
		if (Mathf.Abs(offsetY) >= 10) {
			// Clamps the overshoot to ±10 before reversing, so the swing never drifts.
			offsetY = direction * 10;
			direction *= -1;
		}
		rect.anchoredPosition = new Vector2(x, initialY + offsetY);
    }
}
