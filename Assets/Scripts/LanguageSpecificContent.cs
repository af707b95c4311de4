using UnityEngine;

/// <summary>
/// Content made for each language: only the child named after the current language shows.
/// </summary>
public class LanguageSpecificContent : MonoBehaviour
{
    public void UpdateToLanguage()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(child.name == Globalizer.CurrentLanguage);
        }
    }
}
