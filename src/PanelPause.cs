using UnityEngine;

public class PanelPause : MonoBehaviour
{
    // OBJECTS //
    /// <summary>
    /// Objeto background que desciende
    /// </summary>
    public GameObject obj_background;

    /// <summary>
    /// Botón que continuar
    /// </summary>
    public GameObject obj_btnOne;

    /// <summary>
    /// Botón para reiniciar
    /// </summary>
    public GameObject obj_btnTwo;

    /// <summary>
    /// Botón para ir a Menú
    /// </summary>
    public GameObject obj_btnThree;

    /// <summary>
    /// Botón para mute
    /// </summary>
    public GameObject obj_btnFour;

    /// <summary>
    /// Título
    /// </summary>
    public GameObject obj_Title;

    /// <summary>
    /// Objeto botón de pausa
    /// </summary>
    private GameObject obj_pausebutton;

    // FLOATS //
    /// <summary>
    /// Cantidad de movimiento en y
    /// </summary>
    public float f_offset_y;

    /// <summary>
    /// Velocidad que desciende el menu
    /// </summary>
    public float f_time_back;

    /// <summary>
    /// Tiempo de delay para los objetos
    /// </summary>
    public float f_time;

    // Use this for initialization
    void Start()
    {
        // A missing key defaults to 1, so sound counts as on until it is first turned off.
        if (PlayerPrefs.GetInt("sound_enabled", 1) == 1)
        {
            ChangeButtonSettings("sonido_icono", obj_btnFour.GetComponent<tk2dSprite>());
        }
        else
        {
            ChangeButtonSettings("mute_icono", obj_btnFour.GetComponent<tk2dSprite>());
        }

        // GameObject.Find only returns active objects, so btnPAUSE must be active when this panel
        // starts.
        obj_pausebutton = GameObject.Find("btnPAUSE").gameObject;
        // Hidden so pause can't be pressed again while the panel is open; Play shows it again.
        obj_pausebutton.SetActive(false);

        TweenEffectActive();
    }

    /// <summary>
    /// Movimiento del menu de pause y animaciones
    /// </summary>
    private void TweenEffectActive()
    {
        // Everything moves down by f_offset_y. The buttons follow one another 0.5 s apart; with
        // f_time 1 they take 1, 1.5, 2 and 2.5 s.
        iTween.MoveTo(obj_background, obj_background.transform.position - new Vector3(0, f_offset_y, 0), f_time_back);
        iTween.MoveTo(obj_btnOne, obj_btnOne.transform.position - new Vector3(0, f_offset_y, 0), f_time);
        iTween.MoveTo(obj_btnTwo, obj_btnTwo.transform.position - new Vector3(0, f_offset_y, 0), f_time + .5f);
        iTween.MoveTo(obj_btnThree, obj_btnThree.transform.position - new Vector3(0, f_offset_y, 0), f_time + 1f);
        iTween.MoveTo(obj_btnFour, obj_btnFour.transform.position - new Vector3(0, f_offset_y, 0), f_time + 1.5f);
        // The title travels twice the offset over twice f_time_back. Time stops only when this
        // tween finishes, because freezing earlier would halt the tweens, which run on scaled
        // time.
        iTween.MoveTo(obj_Title, iTween.Hash("from", obj_Title.transform.position, "to", obj_Title.transform.position - new Vector3(0, f_offset_y * 2, 0), "time", f_time_back * 2, "oncomplete", "TimeStop", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Detiene el juego
    /// </summary>
    private void TimeStop()
    {
        Time.timeScale = 0;
    }

    /// <summary>
    /// Regresa al nivel
    /// </summary>
    private void Play()
    {
        // timeScale is global and carries across scene loads, so every exit from the pause panel
        // sets it back to 1.
        Time.timeScale = 1f;
        obj_pausebutton.SetActive(true);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Carga el mismo nivel
    /// </summary>
    private void Replay()
    {
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevelName);
    }

    /// <summary>
    /// Carga el menu principal
    /// </summary>
    private void GoMenu()
    {
        Time.timeScale = 1f;
        Application.LoadLevel("SelectLevel");
    }

    /// <summary>
    /// Acciones del botón de mute
    /// </summary>
    private void SoundChange()
    {
        AudioListener Audioplayer = Camera.main.GetComponent<AudioListener>();
        tk2dSprite btnSprite = obj_btnFour.GetComponent<tk2dSprite>();
        // The stored preference decides the toggle, not the listener's current state. The new
        // value is saved so Start shows the matching icon next time.
        if (PlayerPrefs.GetInt("sound_enabled", 1) == 1)
        {
            Audioplayer.enabled = false;
            ChangeButtonSettings("mute_icono", btnSprite);
            PlayerPrefs.SetInt("sound_enabled", 0);
        }
        else
        {
            Audioplayer.enabled = true;
            ChangeButtonSettings("sonido_icono", btnSprite);
            PlayerPrefs.SetInt("sound_enabled", 1);
        }
    }


    /// <summary>
    /// Cambio de sprite del botón
    /// </summary>
    /// <param name="_sprName">Sprite name</param>
    /// <param name="_icon">Sprite del botón</param>
    private void ChangeButtonSettings(string _sprName, tk2dSprite _icon)
    {
        // The name must exist in the sprite's collection.
        _icon.SetSprite(_sprName);
    }
}
