/*
 * Drives one scene's puzzle flow. Each click handler checks the bag's selection or the private
 * flags, then either advances the story or plays a failure animation ending in Window_Result.Fail
 * with a code. The tree steps must go in order: Btn_Leaves sets isTakeLeaves, Btn_Insect needs it
 * and sets isFightSnake, and Btn_ShakeOnTree needs that and shows the snake skin. Btn_Tree with
 * the skin selected then sets isTreeStand, so the next tree click succeeds. Failure paths set
 * m_LoadingBg.raycastTarget to block clicks during the animation, and record a one-time setting
 * per failure.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission5 : MissionBase {
    public Image Cat;
    public Cat m_Cat;
    public Image CatDialog;
    public Image Squirrel;
    public Image SquirrelDialog;
    public Image Btn3;
    public Image Leaves3;
    public Image SquirrelLeaveBtn;
    public Image CatM5SnakeSkin;
    public Image CatTake;
    public Image SnakeAction;
    public Image eagleDialog;
    public Image CityDialog;
    public Image SquirrelChat;
    public Image SenceMask;
    public Sprite[] m_Sprite;
    public Sprite[] CatTakeItem;
    public GameObject snake;
    public GameObject snakeDeterrence;
    public GameObject snakeMove;
    public GameObject SquirrelLeaveAnim;
    public GameObject CatLeaveAnim;
    public GameObject Panel2;
    public GameObject CatBeatSnake;
    public RectTransform CatBeat;
    public GameObject BtnPop;
    public GameObject CatOnTree;
    public GameObject snakeOnTree;
    public GameObject snakeLeaveTree;
    public GameObject CatFailSnake;
    public GameObject CatFailSnakeDrop;
    public GameObject CatFailInsect;
    public GameObject CatFailInsectDrop;
    public GameObject CatFailLeavesDrop;
    public GameObject TreeButton;
    public GameObject Tree;
    public GameObject Leaves;
    public GameObject Insect;
    public Image SnakeSkin;
    public GameObject M5Succes;
    public GameObject CatClimbTree;

    /// <summary>
    /// Set by Btn_Leaves and read by Btn_Insect; once it is true, the leaves can't be taken again.
    /// </summary>
    private bool isTakeLeaves = false;
    /// <summary>
    /// Set by Btn_Insect after the leaves are taken, and read by Btn_ShakeOnTree.
    /// </summary>
    private bool isFightSnake = false;
    /// <summary>
    /// Set when the snake skin is used on the tree; the next Btn_Tree call then succeeds.
    /// </summary>
    private bool isTreeStand = false;
    private bool isPlayCatSound = false;

    private void Start() {
        // The intro runs as a chain: after 1 s the cat sprite changes, CatDialog fades in and out,
        // and the sprite returns. SquirrelDialog then fades in and out, and only after that does
        // SenceMask stop catching raycasts, so the scene accepts clicks.
        CoroutineManager.Instance.DelayStart(1f, delegate () {
            Cat.sprite = m_Sprite[1];
            Cat.SetNativeSize();
            CatDialog.DOFade(1f, 1f).SetLoops(2, LoopType.Yoyo).OnComplete(delegate () {
                Cat.sprite = m_Sprite[0];
                    Cat.SetNativeSize();
                SquirrelDialog.DOFade(1f, 1f).SetLoops(2, LoopType.Yoyo).OnComplete(delegate () {
                        SenceMask.raycastTarget = false;
                    });
                });
        });
    }

    /// <summary>
    /// Blocks input first, then opens the failure result after 1 s.
    /// </summary>
    private void Fail() {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        CoroutineManager.Instance.DelayStart(1f, delegate () {
            Window_Result.Fail();
        });
    }
    /// <summary>
    /// Runs the base success handling before opening the success window.
    /// </summary>
    public override void Succ() {
        base.Succ();
        Window_Result.Succ();
    }
    /*点击激怒蛇的对的物品***/
    public void Btn_Snake() {
        // With the branches selected the cat hits the snake; any other selection scares the snake
        // off and the level fails with code 4.
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (bag.IsSelect("CatM5Branches")) {
            GameDataManager.SetOperation("BeatM5Snake");
            CatBeatSnake.SetActive(true);
            Cat.enabled = false;
            // Six yoyo loops of 0.2 s swing CatBeat to 145 degrees and back three times, 1.2 s in
            // all. Then the moving snake replaces the still one, and Btn3 and Leaves3 start taking
            // clicks.
            CatBeat.DOLocalRotate(new Vector3(0, 0, 145), 0.2f).SetLoops(6, LoopType.Yoyo).SetEase(Ease.Linear).OnComplete(delegate () {
                CatBeatSnake.SetActive(false);
                Cat.enabled = true;
                snake.SetActive(false);
                snakeMove.SetActive(true);
                Btn3.raycastTarget = true;
                Leaves3.raycastTarget = true;
                snakeMove.GetComponent<Cat2>().CatRun(new Vector2(-450f, 150f), 2f, delegate () {
                });
            });
        }
        else {
            SoundManager.Instance.PlayEffect(SoundName.effect_clickSnake);
            snake.SetActive(false);
            snakeDeterrence.SetActive(true);
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_Cat.CatRun(new Vector2(-400f, 85f), 1f, delegate () {
                Window_Result.Fail(4);
                // The M5Snake setting is written only the first time this failure happens.
                if (!GameDataManager.GetSetttingData("M5Snake", false)) {
                    GameDataManager.SaveSetting("M5Snake", "1");
                }
            });
        }
    }
    /*得到四个松果***/
    public void Btn_GetCatM5PineCones() {
        // Removes four single pine cones and adds the combined item; the number of cones in the
        // bag is not checked here.
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        bag.DeleteItem("CatM5PineCone");
        bag.DeleteItem("CatM5PineCone");
        bag.DeleteItem("CatM5PineCone");
        bag.DeleteItem("CatM5PineCone");
        GameDataManager.SetOperation("CatM5PineCones");
        bag.GetItem(GameDataManager.GetItemInfo("CatM5PineCones"), false);
    }
    /* 使用四个松果****/
    public void UseCatM5PineCones() {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (bag.IsSelect("CatM5PineCones"))
        {
            bag.DeleteItem("CatM5PineCones");
            GameDataManager.SetOperation("UseM5PineCones");
            // DOComplete with false finishes any running tweens on the dialog without firing their
            // callbacks, so the hint fade ends before the eagle scene.
            SquirrelDialog.DOComplete(false);
            BtnPop.SetActive(false);
            // Disabling the button stops the squirrel from being used again.
            Squirrel.GetComponent<Button>().enabled = false;
            Squirrel.sprite = m_Sprite[2];
            // When the eagle dialog is fully shown, it fades out while CityDialog appears. Only
            // then does SquirrelLeaveBtn take clicks, which leads to Btn_SquirrelLeave.
            eagleDialog.DOFade(1f, 1f).OnComplete(delegate () {
                eagleDialog.DOFade(0f, 1f);
                CityDialog.Show();
                SquirrelLeaveBtn.raycastTarget = true;
            });
       }
        else
        {
            // Finishing the previous fade before starting a new one keeps repeated clicks from
            // stacking tweens on the dialog.
            SquirrelDialog.DOComplete(false);
            SquirrelDialog.DOFade(1f, 1f).SetLoops(2,LoopType.Yoyo);
        }
    }
    /*点击松鼠的反馈*/
    public void Btn_SquirrelLeave() {
        Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Turned off first so that a second click can't restart the chain while it runs.
        SquirrelLeaveBtn.raycastTarget = false;
        // The steps run in order: the dialog hides, the squirrel runs off over 4 s, the cat runs
        // off over 4 s, then Panel2 opens and the branches leave the bag.
        CityDialog.Hide().OnComplete(delegate () {
            Squirrel.enabled = false;
            SquirrelLeaveAnim.SetActive(true);
            SquirrelLeaveAnim.GetComponent<Cat2>().CatRun(new Vector2(65f, 900f), 4f, delegate () {
                Cat.enabled = false;
                CatLeaveAnim.SetActive(true);
                CatLeaveAnim.GetComponent<Cat2>().CatRun(new Vector2(80f, 800f), 4f, delegate () {
                    Panel2.SetActive(true);
                    Bag.DeleteItem("CatM5Branches");
                });
            });
        });
    }
    /*点击捕虫器***/
    public void Btn_Insect() {
        // Taking the insect works only after Btn_Leaves. Otherwise the cat falls, and after 0.8 s
        // the drop animation ends in failure code 6.
        if (isTakeLeaves) {
            Insect.SetActive(false);
            GameDataManager.SetOperation("GetM5Insect");
            CatTake.sprite = CatTakeItem[1];
            isFightSnake = true;
        } else {
            SoundManager.Instance.PlayEffect(SoundName.effect_M2CatBeat);
            CatOnTree.SetActive(false);
            CatFailInsect.SetActive(true);
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            CoroutineManager.Instance.DelayStart(0.8f, delegate () {
                CatFailInsect.SetActive(false);
                CatFailInsectDrop.SetActive(true);
                CatFailInsectDrop.GetComponent<Cat2>().CatRun(new Vector2(135f, -650f), 1.5f, delegate () {
                    Window_Result.Fail(6);
                    if (!GameDataManager.GetSetttingData("M5Insect", false)) {
                        GameDataManager.SaveSetting("M5Insect", "1");
                    }
                });
            });
        }
    }
    /*晃树上蛇的安慰，判断是否有捕虫器***/
    public void Btn_ShakeOnTree() {
        // With the insect taken, the snake leaves and the tree button and snake skin are enabled.
        // Otherwise the snake strikes, its frame animation stops, and the cat falls with failure
        // code 5.
        if (isFightSnake) {
            GameDataManager.SetOperation("BeatSnakeOnTree");
            snakeOnTree.SetActive(false);
            snakeLeaveTree.SetActive(true);
            TreeButton.GetComponent<Button>().enabled = true;
            CatM5SnakeSkin.enabled = true;
        } else {
            SoundManager.Instance.PlayEffect(SoundName.effect_M2CatBeat);
            snakeOnTree.GetComponent<PlayFrameBySprites>().Stop();
            snakeOnTree.GetComponent<Image>().enabled = false;
            SnakeAction.enabled = true;
            CatOnTree.SetActive(false);
            CatFailSnake.SetActive(true);
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            CoroutineManager.Instance.DelayStart(0.8f, delegate () {
                CatFailSnake.SetActive(false);
                CatFailSnakeDrop.SetActive(true);
                CatFailSnakeDrop.GetComponent<Cat2>().CatRun(new Vector2(-135f, -650f), 0.5f, delegate () {
                    Window_Result.Fail(5);
                    if (!GameDataManager.GetSetttingData("M5SnakeOnTree", false))
                    {
                        GameDataManager.SaveSetting("M5SnakeOnTree", "1");
                    }
                });
            });
        }
    }
    /*点击树叶***/
    public void Btn_Leaves() {
        // Only the first click takes effect; CatTake shows the leaves sprite until Btn_Insect
        // swaps it.
        if (!isTakeLeaves) {
            GameDataManager.SetOperation("GetM5Leaves");
            CatTake.sprite = CatTakeItem[0];
            Leaves.SetActive(false);
            isTakeLeaves = true;
        }
    }
    /*点击树（判断是否有蛇皮）***/
    public void Btn_Tree() {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // On the click after the skin was placed, M5Succes is shown and the step is recorded.
        if (isTreeStand) {
            M5Succes.SetActive(true);
            CatOnTree.SetActive(false);
            GameDataManager.SetOperation("M5CatStandOnTree");
        }
        else {
            // Using the skin only sets up the next click. Without it the cat climbs, the tree
            // turns -90 degrees and stops taking clicks, and the fall ends in failure code 7.
            if (bag.IsSelect("CatM5SnakeSkin")) {
                SnakeSkin.enabled = true;
                isTreeStand = true;
                bag.DeleteItem("CatM5SnakeSkin");
                GameDataManager.SetOperation("UseCatM5SnakeSkin");
            }
            else {
                CatOnTree.SetActive(false);
                CatClimbTree.SetActive(true);
                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                CatClimbTree.GetComponent<Cat2>().CatRun(new Vector2(-188f, 330f), 1f, delegate () {
                    CatClimbTree.SetActive(false);
                    Tree.GetComponent<RectTransform>().DOLocalRotate(new Vector3(0f, 0f,-90f), 0.5f);
                    Tree.GetComponent<Image>().raycastTarget = false;
                    CatFailLeavesDrop.SetActive(true);
                    CatFailLeavesDrop.GetComponent<Cat2>().CatRun(new Vector2(-10f, -650f), 1f, delegate () {
                        Window_Result.Fail(7);
                        if (!GameDataManager.GetSetttingData("M5TreeBroken", false)) {
                            GameDataManager.SaveSetting("M5TreeBroken", "1");
                        }
                    });
                });
            }
        }
    }
    /*点击猫的反馈*/
    public void PlayCatSound() {
        // Plays the click sound at most once per 1.5 s; clicks inside that window are ignored.
        if (!isPlayCatSound) {
            isPlayCatSound = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_clickCat);
            CoroutineManager.Instance.DelayStart(1.5f, delegate () {
                isPlayCatSound = false;
            });
        }
    }




    /*点击松鼠显示提示***/
    public void SquirrelOnTree() {
        // Completes any running hint fade before restarting it, so each click shows one full fade
        // in and out.
        SquirrelChat.DOComplete(false);
        SquirrelChat.DOFade(1f, 1f).SetLoops(2, LoopType.Yoyo);
    }
}
