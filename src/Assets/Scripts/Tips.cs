/*
 * Each time the object is enabled, its Text shows a random entry of tips in upper case.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tips : MonoBehaviour {

    [SerializeField]
    private string[] tips = { "", "jfdjfk", "poooop", "the number 4"};
    private Text m_text;

    void Awake() {
        m_text = GetComponent<Text>();
    }

    void OnEnable() {
        m_text.text = tips[Random.Range(0, tips.Length)];
        m_text.text = m_text.text.ToUpper();
    }
}
