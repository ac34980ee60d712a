using UnityEngine;

/// <summary>
/// Bobs the object up and down between initial_y - y_offset and initial_y + y_offset.
/// </summary>
public class Levitation : MonoBehaviour 
{
	// Publics
	public float y_offset; // Variacion de la altura
	public float movement_speed; // Velocidad de movimiento

	// Privates
	private float initial_y; // Altura original (inicial)
	private float top_y; // Altura máxima permitida
	private float bot_y; // Altura mínima permitida
	private float speed; // Velocidad que decide el movimiento

	// Use this for initialization
	void Start () 
	{
		initial_y = transform.position.y;
		// With a start height of 2 and y_offset 0.5, the range is 1.5 to 2.5.
		top_y = initial_y + y_offset;
		bot_y = initial_y - y_offset;

		speed = Mathf.Abs(movement_speed);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (movement_speed < 0) movement_speed = 0;
		if (y_offset < 0) y_offset = 0;

		// Bounds and speed are recomputed every frame so inspector edits take effect at runtime.
		top_y = initial_y + y_offset;
		bot_y = initial_y - y_offset;

		
		// The magnitude comes from movement_speed and the sign from the current direction.
		speed = Mathf.Abs(movement_speed) * (speed < 0 ? -1f : 1f);
		transform.position += new Vector3(0, speed * Time.deltaTime, 0);

		// Direction flips only when moving outward past a bound, so an overshoot can't flip it
		// back and forth.
		if (speed > 0)
		{
			if (transform.position.y > top_y)
			{
				speed *= -1;
			}
		}
		if (speed < 0)
		{
			if (transform.position.y < bot_y)
			{
				speed *= -1;
			}
		}
	}
}
