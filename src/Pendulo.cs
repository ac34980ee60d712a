using UnityEngine;

/// <summary>
/// maxAngle, minAngle and difAngle are compared against the raw quaternion z component, not
/// degrees, so sensible values lie between -1 and 1.
/// </summary>
public class Pendulo : MonoBehaviour
{

    public float maxAngle;      // Angulo máximo a alcanzar
    public float minAngle;      // Angulo mínimo a alcanzar
    public float difAngle;      // Desfase del angulo al cambiar de sentido

    public float f_rotation_speed; // Velocidad a la que rotará el objeto

    private float angle;            // Angulo en el que se encuentra el objeto
  

    void Update()
    {
        angle = transform.rotation.z;       // Se obtiene el angulo del objeto

        // Si el angulo actual es igual o mayor al angulo máximo
        if (angle >= maxAngle)  
        {                                   
            // The swing reverses here. The nudge inward by difAngle keeps the limit test from
            // staying true; with difAngle 0 the direction could flip every frame.
            rotationChange(maxAngle, -difAngle);    // Se acomodará el desfase y se cambia la velocidad de rotación
        }
        else if (angle <= minAngle)         // Si el angulo actual es igual o menor al angulo mínimo
        {                                  
            rotationChange(minAngle, difAngle);     // Se acomodará el desfase y se cambia la velocidad de rotación
        }

        // Rotation is applied after any reversal, so the first step already goes the new way.
        transform.Rotate(0, 0, f_rotation_speed * Time.deltaTime);      // El objeto se rota con base a la velocidad de rotación
    }


    /// <summary>
    /// Funcion que cambia la velocidad de rotación con su respectivo desfase
    /// </summary>
    /// <param name="_angle">Angulo actual que se encuentra en alguno de los extremos</param>
    /// <param name="diferential">Desfase con el que queda listo el angulo para seguir</param>
    private void rotationChange(float _angle, float diferential)
    {
        float tempAngle = _angle + diferential;             // Se crea un nuevo angulo con el desfase

        // Si la velocidad de rotación es diferente de 0
        if (f_rotation_speed != 0)
        {
            // Se cambia el angulo en Z de la rotación por el nuevo diferencial
            transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, tempAngle, transform.rotation.w);
        }

        // Finalmente se invierte el sentido de rotación multiplicando la velocidad actual por -1
        f_rotation_speed = -f_rotation_speed;           
    }
}
