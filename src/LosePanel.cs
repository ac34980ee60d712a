using UnityEngine;

public class LosePanel : MonoBehaviour
{
    /// <summary>
    /// Carga el mismo nivel
    /// </summary>
    private void Retry()
    {
        // Reloading the active scene by name resets all of its state.
        Application.LoadLevel(Application.loadedLevelName);
    }

    /// <summary>
    /// Carga el menú principal
    /// </summary>
    public void BackMenu()
    {
        Application.LoadLevel("SelectLevel");
    }
}
