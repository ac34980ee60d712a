using UnityEngine;

/// <summary>
/// Rocks the object on the axes in rotationSpeed and reverses when the quaternion component leaves
/// the min/max range.
/// </summary>
public class RotationPivot : MonoBehaviour {

    public Vector3 rotationSpeed;       // Velocidad de rotación

    /// <summary>
    /// The range limits match quaternion components, which lie between -1 and 1.
    /// </summary>
    [Range(-1, 1)]
    public float maxAngle = 0.5f;       // Inicializar el angulo máximo en 0.5

    [Range(-1, 1)]
    public float minAngle = -0.4f;      // Inicializar el angulo mínimo en -0.4

	// Update is called once per frame
	void Update () {
	
        float angle = 0;                // Se declara e inicializa angle en 0

        // Si la rotación en X es diferente a 0
        if (rotationSpeed.x != 0)
        {
            angle = transform.rotation.x;       // Se agarra el angulo de la rotación X
        }
        // Sino, si la rotación en Y es diferente a 0
        else if (rotationSpeed.y != 0)
        {
            angle = transform.rotation.y;       // Se agarra el angulo de la rotación Y
        }
        // Sino, si la rotación en Z es diferente a 0
        else if (rotationSpeed.z != 0)
        {
            angle = transform.rotation.z;       // Se agarra el angulo de la rotación Z
        }

        // Si el angulo es mayor al angulo máximo o es menor al angulo mínimo se invierten las velocidades
        if (angle >= maxAngle || angle <= minAngle)
        {
            // Reversing all three axes together keeps a combined rotation retracing its own path.
            rotationSpeed = -rotationSpeed;
        }

        // Se rota el objetivo con la velocidad de rotación
        transform.Rotate(rotationSpeed.x * Time.deltaTime, rotationSpeed.y * Time.deltaTime, rotationSpeed.z * Time.deltaTime);
	}
}
