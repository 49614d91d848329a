/*
 * Shows the details of the current pass: goal entries, best score, rank, earned stars, and the
 * chosen role and pet rendered into a raw image with their score and gold bonuses. OnCreate caches
 * the child widgets once. OnShow fills them from DataCenter and the config tables each time the
 * panel opens, and may start a tutorial guide aimed at the start button. The role and pet render
 * built in OnShow is released in OnHide, so each show is meant to be paired with a hide. The back
 * and role buttons both hide this panel before opening the next page.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;
using EnumDataDef;

public class PassInfoPanel : UIBoxBase
{
    int curPassID;
    int OnshowRoleID;
    UIImage GoalItem;
    UIText HighScore;
    UIText CurLvRange;
    UIText ScorIncValue;
    UIText GoldIncValue;
    UIButton StartBtn;
    List<GameObject> stars;
    Transform Finger;
    RenderIdleUnit IdlesUnit;
    Animator charaAni;
    Animator petAni;

    UIRawImage IdleRawImg;

    protected override void OnCreate()
    {
        base.OnCreate();
        // stars holds Star1, Star2 and Star3 in that order, so list index i stands for star i + 1
        // in OnShow.
        stars = new List<GameObject>();

        // 获取类型中有脚本组件的变量  
        GetElement<UIButton>("BackBtn").OnBindEventClick(OnBack);
        StartBtn = GetElement<UIButton>("DetailBoard/StartBtn");
        StartBtn.OnBindEventClick(OnStartGame);
        GoalItem = GetElement<UIImage>("DetailBoard/Goals/GoalItem0");

        IdleRawImg = GetElement<UIRawImage>("IdleBoard/Idle");

        HighScore = GetElement<UIText>("DetailBoard/HighScore/Text");
        CurLvRange = GetElement<UIText>("DetailBoard/CurLvRange/Text");

        ScorIncValue = GetElement<UIText>("IdleBoard/PowerUp/ScorIncValue");
        GoldIncValue = GetElement<UIText>("IdleBoard/PowerUp/GoldIncValue");
        GetElement<UIButton>("IdleBoard/RoleBtn").OnBindEventClick(OnClickRole);
        GetElement<UIButton>("IdleBoard/PetBtn").OnBindEventClick(OnClickPet);

        Transform DetailBoard = transform.Find("DetailBoard");
        stars.Add(DetailBoard.Find("Star1").gameObject);
        stars.Add(DetailBoard.Find("Star2").gameObject);
        stars.Add(DetailBoard.Find("Star3").gameObject);

        Finger = transform.Find("Finger");

    }

    protected override void OnShow()
    {
        base.OnShow();

        // The finger is visible by default and is hidden only when one of the two guides below
        // starts.
        Finger.gameObject.SetActive(true);

        // The second-pass guide runs whenever GuideGroup entry 2 is zero. The fourth-pass guide
        // runs only when entry 3 is nonzero and entry 4 is still zero. Both guides are given
        // StartBtn as their target.
        if (DataCenter.Instance.PlayerData.GuideGroup[2] == 0)
        {
            Finger.gameObject.SetActive(false);
            GuidStep8StartSecondPass startStep =
                new GuidStep8StartSecondPass(StartBtn);
            DLGuideManager.Instance.StartGuide(startStep);
        }
        else if (DataCenter.Instance.PlayerData.GuideGroup[3] != 0 && DataCenter.Instance.PlayerData.GuideGroup[4] == 0)
        {
            Finger.gameObject.SetActive(false);
            GuidStep16Start4thPass start4Step =
                new GuidStep16Start4thPass(StartBtn);
            DLGuideManager.Instance.StartGuide(start4Step);
        }


        PassDataHandle _PassData = DataCenter.Instance.PassData;
        RoleDataHandle _RoleData = DataCenter.Instance.RoleDataHandle;

        OnshowRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;
        curPassID = DataCenter.Instance.PassData.curGamePass;

        DLPassSelectPanel DLPsPanel = GameStateManager.Instance.pCurrentGS.GetUIPage<DLPassSelectPanel>();
        if (null != DLPsPanel)
        {
            DLPsPanel.Hide();
        }

        List<int> levelModes = new List<int>();

        // Only the keys of the pass's gameMode map are kept; their count decides how many goal
        // clones the loop below makes.
        foreach (KeyValuePair<int, int> modekv in ConfigDataT<PassData>.dataMap[curPassID].gameMode)
        {

            levelModes.Add(modekv.Key);

        }

        // Each iteration clones the GoalItem template under the name GoalItemN. Only index 1 gets
        // star2Content and only index 2 gets star3Content; the other clones keep the template's
        // content.
        for (int i = 0, count = levelModes.Count; i < count; i++)
        {
            StringBuilder str = new StringBuilder();
            str.AppendFormat("GoalItem{0}", i);
            GoalItem item = AddElement<GoalItem>(GoalItem.gameObject, str.ToString());
            if (i == 1)
            {
                item.SetInfo(ConfigDataT<PassData>.dataMap[curPassID].star2Content);

            }
            else if (i == 2)
            {
                item.SetInfo(ConfigDataT<PassData>.dataMap[curPassID].star3Content);

            }
        }

        // HighScores and Rank are read at curGamePass - 1, so for pass 3 the values at index 2 are
        // shown.
        HighScore.SetText(_PassData.HighScores[_PassData.curGamePass - 1].ToString());
        CurLvRange.SetText(_PassData.Rank[_PassData.curGamePass - 1].ToString());

        // PassInfo holds a star count for each pass. With a count of 2, Star1 and Star2 are active
        // and Star3 is hidden.
        for (int i = 0; i < stars.Count; i++)
        {
            stars[i].SetActive(_PassData.PassInfo[_PassData.curGamePass] > i);
        }

        // A new render unit is built on every show and released again in OnHide.
        IdlesUnit = new RenderIdleUnit(IdleRawImg);
        // The show trigger fires only when AddIdle returned an Animator. The role and the pet sit
        // at fixed offsets inside the render.
        charaAni = IdlesUnit.AddIdle(OnshowRoleID, new Vector3(0.43f, -0.35f, 0f));
        if (charaAni != null)
        {
            charaAni.SetTrigger("ShowTrigger");
        }

        petAni = IdlesUnit.AddIdle(DataCenter.Instance.PetDataHandle.curPetId, new Vector3(-0.77f, 0.25f, 0f));

        if (petAni != null)
        {
            petAni.SetTrigger("ShowTrigger");
        }

        // The role ID is mapped through BindIdWithLevel to a RoleAttrData key. The bonuses are
        // cast to int, so a scoreAdd of 12.7 displays as 12.
        int attrId = _RoleData.BindIdWithLevel(OnshowRoleID);
        int ScoreIncrement = (int)ConfigDataT<RoleAttrData>.dataMap[attrId].scoreAdd;

        int GoldIncrement = (int)ConfigDataT<RoleAttrData>.dataMap[attrId].goldAdd;


        ScorIncValue.SetText(ScoreIncrement.ToString());
        GoldIncValue.SetText(GoldIncrement.ToString());


        // The common panel is opened alongside this one on every show.
        CommonPanel DLPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CommonPanel>();
        if (null != DLPanel)
        {
            DLPanel.Show();
        }
    }

    void OnBack(GameObject go)
    {
        Hide();
        DLPassSelectPanel DLPsPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLPassSelectPanel>();
        if (null != DLPsPanel)
        {
            DLPsPanel.Show();
        }
    }

    void OnStartGame(GameObject go)
    {
        Hide();
        GameStateManager.Instance.pCurrentGS.GetUIPage<CommonPanel>().Hide();
        GameStateManager.Instance.ChangeGS<GSGame>();
    }

    void OnGameInsideQuitConfirm(GameObject go)
    {
        EnergyManager.Instance.EnergyPackageShow();
    }


    void refreshUI()
    {

    }

    void OnClickPet(GameObject go)
    {
    }

    void OnClickRole(GameObject go)
    {
        // Hiding first runs OnHide, which releases the role and pet render before the character
        // page opens. This panel is handed to that page as its second argument.
        Hide();
        CharacterPanel characterPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CharacterPanel>(null, this);
        if (null != characterPanel)
        {
            characterPanel.Show();
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        GameStateManager.Instance.pCurrentGS.GetUIPage<CommonPanel>();
        RemoveDynamicElements(true);
        IdlesUnit.ReleaseSourse();

    }

}
