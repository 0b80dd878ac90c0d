/*
 * Each button press spends one experience book on the hero FigureInterface shows and saves the
 * added experience through RolesManager. FigureInterface then recomputes the level, and MainUI
 * recomputes the power. If a level was gained, a fading effect is spawned under L0. The book
 * counts come from GoodsManager and refresh when the screen opens and after every use.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The hero level-up screen (MainUI.LevelUpFace): a book gives the shown hero experience, which
/// FigureInterface.Calcuiate turns into levels (capped at 50).
/// </summary>
public class LvUpInterface : MonoBehaviour
{
    public static LvUpInterface self;
    public Transform LVUPEffect;//升级特效
    public Transform L0;
    public Text SmallBookNum;
    public Text BigBookNum;
    [SerializeField]
    int SmallBookExp = 100;//小经验书经验
    [SerializeField]
    int BigBookExp = 500;//大经验书经验

    void OnEnable()
    {
        self = this;
        UpdateBook();
    }

    public void UpdateBook()
    {
        SmallBookNum.text = GoodsManager.SmallBook.ToString();
        BigBookNum.text = GoodsManager.BigBook.ToString();
    }

    public void UseSmallBook()
    {
        UseBook(GoodsName.SmallBook, GoodsManager.SmallBook, SmallBookExp);
    }

    public void UseBigBook()
    {
        UseBook(GoodsName.BigBook, GoodsManager.BigBook, BigBookExp);
    }

    void UseBook(GoodsName book, int have, int exp)
    {
        ATMData atm = FigureInterface.atm;
        // The cap is checked before the book count, so a level-50 hero spends no book and gets no
        // tip.
        if (Loading.ReadLevel(atm.name) >= 50)
        {
            return;
        }
        if (have <= 0)
        {
            PopWindow.Tips = "经验书不足！进行战斗可获得经验书";
            PopWindow.PayPoint = -1;
            UIManager.Self.PopWindow.SetActive(true);
            return;
        }
        GoodsManager.Instances.UseGoods(book, 1);
        // This level is read before the experience is added, so comparing it with AtmLevel after
        // Calcuiate shows whether a level was gained.
        int level = Loading.ReadLevel(atm.name);
        RolesManager.Instances.SaveRoleExp(atm.name, Loading.ReadEXP(atm.name) + exp);
        FigureInterface.self.Calcuiate();
        MainUI.self.SetBigPower();
        if (FigureInterface.AtmLevel > level)
        {
            Transform LVUP = Instantiate(LVUPEffect, LVUPEffect.position, Quaternion.identity) as Transform;
            LVUP.SetParent(L0);
            LVUP.localPosition = Vector3.zero;
            LVUP.localScale = Vector3.one;
            LVUP.gameObject.SetActive(true);
            // The copy's image fades out over one second, and the copy destroys itself when the
            // fade is done.
            LVUP.FindChild("Image").GetComponent<Image>().DOFade(0, 1).OnComplete(() =>
            {
                Destroy(LVUP.gameObject);
            });
        }
        UpdateBook();
    }

    public void Exit()
    {
        gameObject.SetActive(false);
    }
}
