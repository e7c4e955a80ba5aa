/*
 * Scrolls two background panels to the right in an endless loop. Start moves panel B one panel
 * width left of its scene position and stores that spot as the restart point. Each physics step
 * shifts both panels by 3, and a panel that reaches one width right of the origin jumps back to
 * the restart point and hides its bullet-hole image.
 */
using UnityEngine;
using UnityEngine.UI;

public class M11BgMove : MonoBehaviour
{
    public RectTransform backGroundCanvasA;
    public RectTransform backGroundCanvasB;

    float MoveNumber = 3;
    Vector2 moveVector;
    Vector2 fixStartPosition;
    Vector2 leftLimitPosition;

    public Image BulletHoleStone;
    public Image BulletHoleTree;

    void Start()
    {
        moveVector = backGroundCanvasB.anchoredPosition;
        moveVector.x -= backGroundCanvasA.rect.width;
        backGroundCanvasB.anchoredPosition = moveVector;
        fixStartPosition = moveVector;
        leftLimitPosition = Vector2.zero;
        leftLimitPosition.x += backGroundCanvasA.rect.width;
    }
    private void FixedUpdate()
    {
        
            MoveBackGround();
       
    }

    void MoveBackGround()
    {
        MoveRectTransform(backGroundCanvasA);
        MoveRectTransform(backGroundCanvasB);

        // Each step moves exactly MoveNumber, so this strict window catches a panel as it passes
        // the limit. For example, with a width of 1920 and both panels starting at 0, A reaches
        // about 1920 and restarts at −1920, right behind B.
        if (Mathf.Abs(backGroundCanvasA.anchoredPosition.x - leftLimitPosition.x) < MoveNumber)
        {
            backGroundCanvasA.anchoredPosition = fixStartPosition;
            BulletHoleStone.enabled = false;
        }
        else if (Mathf.Abs(backGroundCanvasB.anchoredPosition.x - leftLimitPosition.x) < MoveNumber)
        {
            backGroundCanvasB.anchoredPosition = fixStartPosition;
            BulletHoleTree.enabled = false;
        }
    }

    void MoveRectTransform(RectTransform item)
    {
        moveVector = item.anchoredPosition;
        moveVector.x += MoveNumber;
        item.anchoredPosition = moveVector;
    }
}
