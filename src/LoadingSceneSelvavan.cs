using UnityEngine;

public class LoadingSceneSelvavan : MonoBehaviour
{
    /// <summary>
    /// Objeto Logo de Selvavan
    /// </summary>
    public GameObject obj_logo;

    /// <summary>
    /// Tiempo de shaker
    /// </summary>
    public float f_time;

    /// <summary>
    /// Nuevo vector 3 de shaker
    /// </summary>
    public Vector3 v3_newAmount;

    // Use this for initialization
    void Start()
    {
        // The shake lasts f_time, but the scene change below always happens after 3 seconds.
        iTween.ShakeScale(obj_logo, v3_newAmount, f_time);
        // Invoke finds the method by its name, so renaming GoToNext breaks the scene change.
        Invoke("GoToNext", 3f);
    }

    /// <summary>
    /// Da delay y carga el siguiente level
    /// </summary>
    private void GoToNext()
    {
        Application.LoadLevel("MainScreen");
    }
}
