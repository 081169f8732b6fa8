/*
 * Component holding an index m_Idx. Its Start, Update and OnClick bodies are empty.
 */
using UnityEngine;

public class CGemItem : MonoBehaviour
{
    public int m_Idx;
    void Start()
    {
    }
    void Update()
    {
    }

    public void OnClick()
    {
    }
}
