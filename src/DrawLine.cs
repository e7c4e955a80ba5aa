/*
 * Keeps eight points: a top row 0 to 3 at y 100 and a bottom row 4 to 7 at y 0. Each frame it
 * draws four debug lines joining point i to point i+4. Change swaps the two points chosen by
 * Firstindex and Secondindex, which rewires the lines. Draw only logs its two arguments.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawLine : MonoBehaviour {
    public Vector2[] Point;
    private Vector2 Tem;
    private int Temint;  //中转点
    public int Firstindex;   //前面点
    public int Secondindex;  //后面点 需要处理顺序
    private List<int> ListInt = new List<int>();
	// Use this for initialization
	void Start () {
        Point = new Vector2[8];
        Point[0] = new Vector2(0,100);
        Point[1] = new Vector2(100,100);
        Point[2] = new Vector2(200, 100);
        Point[3] = new Vector2(300, 100);
         
        Point[4] = new Vector2(0, 0);
        Point[5] = new Vector2(100, 0);
        Point[6] = new Vector2(200, 0);
        Point[7] = new Vector2(300, 0);
        ListInt.Add(0);
        ListInt.Add(1);
        ListInt.Add(2);
        ListInt.Add(3);
	}
    public void Draw(Vector2 FiretV2,Vector2 SecondV2)
    {
        Debug.Log(FiretV2+"+"+SecondV2);
    }
    public void OnClick()
    {
        Change();
    }

    //重组轨迹
    public void Change()
    {
        // Only same-row pairs swap; a top index paired with a bottom one changes nothing. For the
        // top row, ListInt is swapped first and then the points at the two looked-up slots trade
        // places. From the starting order with Firstindex 0 and Secondindex 2, Point[0] becomes
        // (200,100) and Point[2] becomes (0,100), so the red line now starts at x 200.
        if (Firstindex <= 3)
        {
            if (Secondindex <= 3)
            {
                Temint = ListInt[Firstindex];
                ListInt[Firstindex] = ListInt[Secondindex];
                ListInt[Secondindex] = Temint;
                Tem = Point[ListInt[Secondindex]];
                Point[ListInt[Secondindex]] = Point[ListInt[Firstindex]];
                Point[ListInt[Firstindex]] = Tem;
            }
        }
        else
        {
            if (Secondindex >= 4)
            {
                Tem = Point[Firstindex];
                Point[Firstindex] = Point[Secondindex];
                Point[Secondindex] = Tem;
            }
        }
    }
	// Update is called once per frame
	void Update () {
        Debug.DrawLine(Point[0], Point[4], Color.red);
        Debug.DrawLine(Point[1], Point[5], Color.yellow);
        Debug.DrawLine(Point[2], Point[6], Color.black);
        Debug.DrawLine(Point[3], Point[7], Color.blue);
	}


}
