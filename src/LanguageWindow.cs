/*
 * Builds one entry for each localization language that has both a flag sprite and a matching enum
 * value, then switches language and hides the window when an entry is clicked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using BraroLia.Localization;

public class LanguageWindow : MonoBehaviour
{
    [SerializeField]
    private Transform content;
    [SerializeField]
    private List<Sprite> flags;
    [SerializeField]
    private GameObject itemPrefab;

    void Start()
    {
        foreach(var lang in LANRIDORLocalization.Instance.languages)
        {
            // Takes the first sprite whose name contains the language text; a language without
            // such a sprite gets no entry.
            var source = flags.Find(x => x.name.Contains(lang.ToString()));

            if(source != null)
            {
                foreach(Languages language in Enum.GetValues(typeof(Languages)))
                {
                    // The enum name must equal the language text exactly, unlike the looser
                    // sprite-name check.
                    if (language.ToString() == lang)
                    {
                        var item = Instantiate(itemPrefab);
                        item.transform.SetParent(content);
                        // SetParent keeps world scale by default, so local scale is reset to one.
                        item.transform.localScale = Vector3.one;
                        item.SetActive(true);
                        item.GetComponent<LanguageItem>().SetLanguage(language, source);
                        break;
                    }
                }
            }
        }
    }

    public void OnItemClick(GameObject obj)
    {
        LANRIDORLocalization.Instance.ChangeLanguage(obj.GetComponent<LanguageItem>().language);
        this.gameObject.SetActive(false);
    }
}
