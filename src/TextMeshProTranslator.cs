/*
 * At Start, replaces the text of the TMP_Text on this GameObject with GameMultiLang.GetTraduction
 * for the key set in the Inspector.
 */
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TMP_Text))]
public class TextMeshProTranslator : MonoBehaviour
{
    [Header("Enter your word key here.")]
    [Tooltip("enter one of the keys that you specify in your (txt) file for all languages.\n\n" +
        "# for example: [HOME=home]\n# the key here is [HOME]")]
    [SerializeField] string key;

    // Use this for initialization
    void Start()
    {
        GetComponent<TMP_Text>().text = GameMultiLang.GetTraduction(key);
    }

}
