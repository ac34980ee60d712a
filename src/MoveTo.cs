using UnityEngine;

/// <summary>
/// Shuttles between t_point_a and t_point_b forever.
/// </summary>
public class MoveTo : MonoBehaviour {

    // Public
    public Transform t_point_a; // Posición que debe de alcanzar
    public Transform t_point_b; // Posición a la que regresar
    public float f_time; // Tiempo para alcanzar el objetivo
    public enum STATE { GO, BACK} // Lista de indicadores de posición
    public STATE current_game_state; // Variable en la que se guarda el indicador de posición actual

	// Use this for initialization
	void Start () {
        // Always begins heading toward A, whatever state was set in the inspector.
        current_game_state = STATE.GO;
	}
	
	// Update is called once per frame
	void Update () {

        // Se determina en qué estado se encuentra el objetivo
	    switch(current_game_state)
        {
            // The comments below reach B before A if the object starts near B.
            case STATE.GO: // Si la posición actual es igual a GO
                Going(); // Se manda a llamar a la función Going
                break;
            case STATE.BACK: // Si la posición actual es igual a BACK
                Backing(); // Se manda a llamar a la función de Backing
                break;
        }
	}

    /// <summary>
    /// Funcion que mueve el objetivo de la posición actual a la posición A, y cuando llega cambia la posición actual a BACK para regresar
    /// </summary>
    private void Going()
    {
        // Verifica si la distancia del objetivo a la posición A es menor a 1
        if (Vector3.Distance(transform.position, t_point_a.position) < 1) 
        {
            // Procede a cambiar la posición actual a BACK
            current_game_state = STATE.BACK;
        }

        // Finalmente mueve el objetivo desde la posición actual a A a través de la cantidad de Time indicada
        transform.position = Vector3.Lerp(transform.position, t_point_a.position, f_time * Time.deltaTime);
        
    }

    /// <summary>
    /// Funcion que mueve el objetivo desde la posición actual a B y cuando llega cambia la posición actual a GO 
    /// para así crear un movimiento de ida y vuelta que se repite de manera indefinida
    /// </summary>
    private void Backing()
    {
        // Verifica si la distancia del objetivo a la posición B es menor a 1
        if (Vector3.Distance(transform.position, t_point_b.position) < 1) 
        {
            // Procede a cambiar la posición actual a GO
            current_game_state = STATE.GO;
        }

        // Finalmente mueve el objetivo desde la posición actual a B a través de la cantidad de Time indicada
        transform.position = Vector3.Lerp(transform.position, t_point_b.position, f_time * Time.deltaTime);
    }
}
