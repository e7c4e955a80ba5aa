using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Redraws every frame a line image stretched from Point1 toward Point2.
/// </summary>
public class DrawLineUseImage : MonoBehaviour
{
    public RectTransform Point1;
    public RectTransform Point2;
    public GameObject Line;
    private RectTransform lineObjRT;
    private Image lineObjImg;
    [Header("线宽度")]
    public float lineWidth = 15f;
    // Start is called before the first frame update
    void Start()
    {
        lineObjRT = Line.GetComponent<RectTransform>();
        lineObjRT.pivot = new Vector2(0f, 0.5f);  //设置左侧的点为起点
        // Pivot at the left edge makes the width grow from Point1 only, so width equals distance
        // and rotation swings about Point1.
        lineObjRT.localScale = Vector3.one; //赋值时缩放不起作用，这里再设置一次
        lineObjImg = Line.GetComponent<Image>();
        lineObjImg.raycastTarget = false;  //不接收任何射线碰撞检测
        // Keeps the unit local scale set above under the new parent.
        lineObjRT.SetParent(transform, false);
        lineObjRT.sizeDelta = Vector2.zero; 
    }

    // Update is called once per frame
    void Update()
    {
        lineObjRT.position = Point1.position;

        Vector3 dir = Point2.position - Point1.position;
        // For example, points 300 apart give a 300-wide line, with lineWidth as its thickness.
        lineObjRT.sizeDelta = new Vector2(Vector2.Distance(Point2.anchoredPosition, Point1.anchoredPosition), lineWidth);
        float angel = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        lineObjRT.localRotation = Quaternion.Euler(0f, 0f, angel);
    }
}
