/*
 * At Start, replaces the UI Text on this GameObject with GameMultiLang.GetTraduction for the key
 * set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextTranslator : MonoBehaviour
{
    [Header("Enter your word key here.")]
    [Tooltip("enter one of the keys that you specify in your (txt) file for all languages.\n\n" +
        "# for example: [HOME=home]\n# the key here is [HOME]")]
    [SerializeField] string key;

    // Use this for initialization
    void Start()
    {
        GetComponent<Text>().text = GameMultiLang.GetTraduction(key);
    }
}
