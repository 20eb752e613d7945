/*
 * Jitters the object around its starting local position along an ellipse, flipping the step
 * direction at random about every 0.2 seconds.
 */
using UnityEngine;

public class RandomMove : MonoBehaviour
{
	[SerializeField]private float randomRangeX = 5f;
	[SerializeField]private float randomRangeY = 5f;
	[SerializeField]private float addRange = 30f;
	private const float CHANGE_RANGE_TIME = 0.2f;
	private float currentAngle;
	private float direction;
	private float counter;
	private Vector3 startPos;

	private void Awake()
	{
		this.startPos = this.gameObject.transform.localPosition;
	}

	private void Update()
	{
		if ((this.counter += Time.deltaTime) > CHANGE_RANGE_TIME)
		{
			// Range(0,100) gives 0 to 99, so 1 comes slightly less often than -1.
			this.direction = (UnityEngine.Random.Range(0, 100) > 50) ? 1 : -1;
			this.counter = 0f;
		}
		// The angle moves by addRange degrees per frame, not per second.
		if ((this.currentAngle += (this.addRange * this.direction)) >= 360f)
		{
			this.currentAngle = 0f;
		}

		this.gameObject.transform.localPosition= new Vector3(
				Mathf.Cos((this.currentAngle / 180f) * Mathf.PI) * this.randomRangeX
			,	Mathf.Sin((this.currentAngle / 180f) * Mathf.PI) * this.randomRangeY
			,	0) + this.startPos;
	}

}
