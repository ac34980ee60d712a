using UnityEngine;

public class PanelTween : MonoBehaviour
{
    // OBJECTS //
    /// <summary>
    /// Objeto de la primer estrella
    /// </summary>
    public GameObject obj_star_1;

    /// <summary>
    /// Objeto de la segunda estrella
    /// </summary>
    public GameObject obj_star_2;

    /// <summary>
    /// Objeto de la tercer estrella
    /// </summary>
    public GameObject obj_star_3;

    // INTS //
    /// <summary>
    /// Cantidad de offset en Z para las estrellas
    /// </summary>
    public int i_offset_z;

    // FLOATS //
    /// <summary>
    /// Delay del para el movimiento
    /// </summary>
    public float f_time;

    // VECTOR 3 //
    /// <summary>
    /// Escala a donde llegarán las estrellas ganadas
    /// </summary>
    public Vector3 v3_scale;

    // Use this for initialization
    public void Start()
    {
    }

    /// <summary>
    /// Animaciones de activación del panel pospartida
    /// </summary>
    /// <param name="_count">Estrellas conseguidas</param>
    public void Active(int _count)
    {
        // Earned stars grow from v3_scale to their current scale and shift by i_offset_z; stars
        // not earned are hidden. Any other _count, such as 0, changes nothing.
        if (_count == 3)
        {
            iTween.ScaleFrom(obj_star_1, v3_scale, f_time);
            iTween.MoveTo(obj_star_1, obj_star_1.transform.position + new Vector3(0, 0, i_offset_z), f_time);
            iTween.ScaleFrom(obj_star_2, v3_scale, f_time);
            iTween.MoveTo(obj_star_2, obj_star_2.transform.position + new Vector3(0, 0, i_offset_z), f_time);
            iTween.ScaleFrom(obj_star_3, v3_scale, f_time);
            iTween.MoveTo(obj_star_3, obj_star_3.transform.position + new Vector3(0, 0, i_offset_z), f_time);
        }
        else if (_count == 2)
        {
            iTween.ScaleFrom(obj_star_1, v3_scale, f_time);
            iTween.MoveTo(obj_star_1, obj_star_1.transform.position + new Vector3(0, 0, i_offset_z), f_time);
            iTween.ScaleFrom(obj_star_2, v3_scale, f_time);
            iTween.MoveTo(obj_star_2, obj_star_2.transform.position + new Vector3(0, 0, i_offset_z), f_time);
            obj_star_3.SetActive(false);
        }
        else if (_count == 1)
        {
            iTween.ScaleFrom(obj_star_1, v3_scale, f_time);
            iTween.MoveTo(obj_star_1, obj_star_1.transform.position + new Vector3(0, 0, i_offset_z), f_time);
            obj_star_2.SetActive(false);
            obj_star_3.SetActive(false);
        }
    }

    /// <summary>
    /// Carga el menú principal
    /// </summary>
    public void GoMenu()
    {
        Application.LoadLevel("SelectLevel");
    }

    /// <summary>
    /// Carga el siguiente nivel
    /// </summary>
    public void NextLevel()
    {
        // Resets time so the next scene doesn't start frozen.
        Time.timeScale = 1f;
        // Builds the name from the build index. With LEVELOFFSET 3 and index 5, this gives
        // "Level_3".
        string tempLVL = "Level_" + (Application.loadedLevel - UIManager.instance.LEVELOFFSET + 1);
        Debug.Log(tempLVL);

        // "Level_126" marks the end of the sequence, so the level selection screen loads instead.
        if (tempLVL != "Level_126")
        {
            TLevelLoader.LoadLevel(tempLVL, true);
        }
        else
        {
            Application.LoadLevel("SelectLevel");
        }
    }
}
