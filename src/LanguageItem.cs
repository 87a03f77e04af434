/*
 * Holds the language a list entry stands for and shows its flag sprite.
 */
using UnityEngine;
using BraroLia.Localization;
using UnityEngine.UI;

public class LanguageItem : MonoBehaviour
{
    public Languages language;
    public Image icon;

    public void SetLanguage(Languages language, Sprite sprite)
    {
        icon.sprite = sprite;
        this.language = language;
    }
}
