/*
 * Adjusts a camera's viewport for the screen's aspect ratio and, for a non-UI camera, centres it
 * on half the constant camera width.
 */
using UnityEngine;

public class CCamInitManager : MonoBehaviour
{
    private float _fDefaultX;

    public GameObject m_Camera;

    public bool bIsUiCamera = false;

    public CCamInitManager()
    {
    }

    public void Init()
    {
        Camera cam = m_Camera.GetComponent<Camera>();
        _fDefaultX = cam.rect.x;

        // The viewport x is scaled by 1.5 over the aspect ratio; on a 16:9 screen fscale is about
        // 0.844, so x 0.1 becomes about 0.084.
        float defaultWidth = 1.5f;
        float fRatio = (float)Screen.width / (float)Screen.height;
        float fscale = defaultWidth / fRatio;

        cam.rect = new Rect(_fDefaultX * fscale, cam.rect.y, cam.rect.width, cam.rect.height);
        if (bIsUiCamera == false)
        {
            m_Camera.transform.localPosition = new Vector3(CConstValues.CamWidth / 2f, 0);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
