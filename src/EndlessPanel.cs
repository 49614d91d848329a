/*
 * Drives the endless-mode menu. Each OnShow shows the shared CommonPanel, renders three idle
 * models, builds one UITaskItem per entry in the player's EndlessState, stacks them in the tower
 * scroll, fills the task board for the selected task and refreshes the scores. SetTaskBoard reads
 * the task state codes: 0 shows the lock tag, 2 the claim button and 3 the gained tag;
 * FinishEndlessTask writes 3. curSelectTaskID survives hiding, so the tower reopens on the last
 * task clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine.UI;


public class EndlessPanel :UIBoxBase
{
    /// <summary>
    /// Tower button for one endless task; a click passes the item itself to onTaskClick so the
    /// panel can swap the selection.
    /// </summary>
    class UITaskItem : UIButton
    {
        public delegate void TaskDelegate(UITaskItem task);

        private const String TaskIconPath = "Image/EndlessPanel/{0}";
        private const String OnSelectTaskIconPath = "Image/EndlessPanel/{0}0";
        public TaskDelegate onTaskClick;
        private UIText CountNum;

        public int id;
        private bool isOnSelect;

        protected override void OnCreate()
        {
            base.OnCreate();
            onClick = OnTaskClick;
            isOnSelect = false;

            CountNum = GetElement<UIText>("CountNum");
        }

        /// <summary>
        /// Stores the task id and redraws; the icon and number come from that id's MissionNoEndData
        /// row.
        /// </summary>
        public void SetTaskState(int taskID, int TaskState)
        {
            id = taskID;

            RefreshUI();
        }

        public void OnTaskClick(GameObject go)
        {
            if(onTaskClick != null)
            {
                onTaskClick(this);
            }
        }

        /// <summary>
        /// Picks the selected or plain icon path. For example, missionIcon 12 gives
        /// Image/EndlessPanel/120 when selected and Image/EndlessPanel/12 otherwise. The row's
        /// order is shown as the number.
        /// </summary>
        private void RefreshUI()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(isOnSelect ? OnSelectTaskIconPath : TaskIconPath,
                ConfigDataT<MissionNoEndData>.dataMap[id].missionIcon);
            SetSprit(ObjectLoader.GetSpriteBySpriteHolder(sb.ToString()));
            // Sizing to the sprite matters because SortToweTasks reads each item's rect height to
            // lay out the tower.
            image.SetNativeSize();

            int order = ConfigDataT<MissionNoEndData>.dataMap[id].order;
            CountNum.SetText(order.ToString());
        }

        /// <summary>
        /// Called from InitTower and on clicks; redrawing swaps the icon variant.
        /// </summary>
        public void SetTaskSelect(bool isOnSelect)
        {
            this.isOnSelect = isOnSelect;
            RefreshUI();
        }
    }


    private UIRawImage IdleRawImg;
    private RenderIdleUnit IdleUnit;
    private BetterScroll TowerScroll;

    private GameObject TaskCont;
    private GameObject LockTag;
    private GameObject GainedTag;

    private Slider TaskSlider;
    private UIText TaskDsc;
    private UIButton GainRewBtn;
    private UIImage RewType;
    private UIText RewValue; 

    private UIText HighScore;
    private UIText WeeklyScore;
    
    /// <summary>
    /// Zero means no task chosen yet, and OnShow then loads PlayerData.curEndlessTaskID. The value
    /// is not cleared on hide.
    /// </summary>
    private int curSelectTaskID;

    private UIElement TaskItem;
    private RectTransform contentRect;
    
    private UITaskItem curSelectTask;
    private List<UITaskItem> TowerTasks;

    /// <summary>
    /// Vertical gap between tower items, used both for the content height and for each item's
    /// offset.
    /// </summary>
    public int Space = 50;
    protected override void OnCreate()
    {
        base.OnCreate();
        curSelectTask = null;
        TowerTasks = new List<UITaskItem>();

        IdleRawImg = GetElement<UIRawImage>("IdleRawImg");


        TowerScroll = transform.Find("TowerScroll").GetComponent<BetterScroll>();
        Transform TaskBoard = transform.Find("TaskBoard");
        TaskCont = TaskBoard.Find("TaskCont").gameObject;
        LockTag = TaskBoard.Find("LockTag").gameObject;
        GainedTag = TaskBoard.Find("GainGrid/GainedTag").gameObject;
        HighScore = GetElement<UIText>("HighScore");
        WeeklyScore = GetElement<UIText>("WeeklyScore");

        TaskSlider = TaskCont.transform.Find("TaskSlider").GetComponent<Slider>();
        TaskDsc = GetElement<UIText>("TaskBoard/TaskCont/Dsc");
        RewType = GetElement<UIImage>("TaskBoard/GainGrid/RewType");
        RewValue = GetElement<UIText>("TaskBoard/GainGrid/RewValue");
        GainRewBtn = GetElement<UIButton>("TaskBoard/GainGrid/GainRewBtn");
        GainRewBtn.OnBindEventClick(OnCklickGain);

        GetElement<UIButton>("StartBtn").OnBindEventClick(OnCklickStart);
        GetElement<UIButton>("CharaBtn").OnBindEventClick(OnCklickChara);
        GetElement<UIButton>("PetBtn").OnBindEventClick(OnCklickPet);
        GetElement<UIButton>("BackBtn").OnBindEventClick(OnCklickBack);

        contentRect = transform.Find("TowerScroll/Content").GetComponent<RectTransform>();
        // Template element that InitTower passes to AddElement for every tower item.
        TaskItem = GetElement<UIElement>("TowerScroll/Content/TaskItem0");
    }

    /// <summary>
    /// Grants the reward, then redraws the board, which now sees state 3 and shows the gained tag
    /// instead of the claim button.
    /// </summary>
    private void OnCklickGain(GameObject go)
    {
        GainReward();
        SetTaskBoard();
    }

    /// <summary>
    /// Reads the reward type and amount from the selected task's MissionNoEndData row and adds them
    /// to the player. It then opens a DLGetPropPanel listing that single pair and marks the task
    /// claimed. It needs curSelectTask to be set; the claim button is active only in state 2.
    /// </summary>
    private void GainReward()
    {
        int curID = curSelectTask.id;
        int curRewType = ConfigDataT<MissionNoEndData>.dataMap[curID].rewardType;
        int curRewVal = ConfigDataT<MissionNoEndData>.dataMap[curID].rewardValue;
        DataCenter.Instance.PlayerData.AllAdd(curRewType, curRewVal);

        var dic = new Dictionary<int, int>();
        dic.Add(curRewType, curRewVal);
        var contextInfo = new GetPropContextInfo(dic, "Image/DailyPanel/"
            , "TitleCongratulationsGet", null, null);
        var panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLGetPropPanel>(contextInfo);
        if (null != panel)
        {
            panel.Show();
        }

        FinishEndlessTask();
    }

    /// <summary>
    /// Sets state 3 only when EndlessState already holds the id, then assigns the player data back
    /// through DataCenter.
    /// </summary>
    public void FinishEndlessTask()
    {
        var playerData = DataCenter.Instance.PlayerData;
        var curID = curSelectTask.id;
        if (playerData.EndlessState.ContainsKey(curID))
        {
            playerData.EndlessState[curID] = 3;
        }
        DataCenter.Instance.PlayerData = playerData;
    }

    protected override void OnShow()
    {
        base.OnShow();

        // Keeps the selection made during an earlier show; only the first show falls back to the
        // saved task.
        if(curSelectTaskID == 0)
            curSelectTaskID = DataCenter.Instance.PlayerData.curEndlessTaskID;

        var panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CommonPanel>();
        if (null != panel)
        {
            panel.Show();
        }

        // A new render unit is built on every show and released in OnHide.
        IdleUnit = new RenderIdleUnit(IdleRawImg);

        int curRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;
        IdleUnit.ClearIdles(-1.35f);
        IdleUnit.AddIdle(curRoleID, new Vector3(-0.6f, 0, 0))
                .SetTrigger("ShowTrigger");
        // The second model is the changerId from the current role's RoleData row; all three models
        // play ShowTrigger.
        IdleUnit.AddIdle(ConfigDataT<RoleData>.dataMap[curRoleID].changerId,
            new Vector3(0.34f, 0, 3))
                .SetTrigger("ShowTrigger");
        IdleUnit.AddIdle(50001, new Vector3(0.9f, 0.4f, 0))
                .SetTrigger("ShowTrigger");
        IdleRawImg.Show();

        // Order matters: InitTower fills TowerTasks and sets curSelectTask, which SortToweTasks
        // lays out and SetTaskBoard reads.
        InitTower();
        SortToweTasks();
        SetTaskBoard();
        SetScore();
    }

    /// <summary>
    /// Builds items in the enumeration order of EndlessState and names each one TaskItem plus its
    /// mission order, so order 3 gives TaskItem3. The item matching curSelectTaskID is marked
    /// selected; if none matches, curSelectTask is left as it was.
    /// </summary>
    private void InitTower()
    {
        PlayerData pldata = DataCenter.Instance.PlayerData;
        TowerTasks.Clear();
        foreach (var item in pldata.EndlessState)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("TaskItem{0}", ConfigDataT<MissionNoEndData>.dataMap[item.Key].order);
            UITaskItem task = AddElement<UITaskItem>(TaskItem.gameObject, sb.ToString());
            task.SetTaskState(item.Key, item.Value);
            if(task.id == curSelectTaskID)
            {
                curSelectTask = task;
                task.SetTaskSelect(true);
            }
            task.onTaskClick = OnClickTask;
            task.Show();
            TowerTasks.Add(task);
        }
    }

    /// <summary>
    /// Sizes the content to the sum of item heights plus Space between items, so three 100-high
    /// items with Space 50 give 300 + 100 = 400. Items then stack upward from the content's bottom,
    /// each center sitting h/2 + Space above the previous top. With that example the centers fall
    /// at -300, -150 and 0, and the tops at -250, -100 and 50.
    /// </summary>
    private void SortToweTasks()
    {
        float contentH = 0;
        for(int i = 0; i < TowerTasks.Count; i++)
        {
            float itemH = TowerTasks[i].rectTransform.rect.height;
            contentH += itemH;
        }
        contentH += Space * (TowerTasks.Count - 1);

        contentRect.sizeDelta = new Vector2(300, contentH);
        
        Vector3 curPos = new Vector3(175, -contentRect.rect.height, 0);
        int indexSelct = 0;
        for (int i = 0; i < TowerTasks.Count; i++)
        {
            float itemH = TowerTasks[i].rectTransform.rect.height;
            TowerTasks[i].rectTransform.localPosition = curPos 
                + Vector3.up * (itemH / 2 + Space);
            if (TowerTasks[i].id == curSelectTaskID)
                indexSelct = i;
            curPos = TowerTasks[i].rectTransform.localPosition + Vector3.up * itemH / 2;
        }

        TowerScroll.verticalNormalizedPosition = (float)indexSelct / (float)TowerTasks.Count;
    }

    /// <summary>
    /// Fills the board from the selected task's state. Above 1 the slider is full; otherwise it
    /// shows CurEndlessTaskCnt over the row's parameter, capped at 1, so 3 of 10 gives 0.3 and 12
    /// of 10 gives 1. When nothing is selected it logs an error and leaves the board unchanged.
    /// </summary>
    private void SetTaskBoard()
    {
        if(curSelectTask == null)
        {
            Debug.LogError("No Such Endless Task!");
            return;
        }
        int curID = curSelectTask.id;
        int curState = DataCenter.Instance.PlayerData.EndlessState[curID];
        /**********************************
         ******* 任务信息更新
         **********************************/
        if (curState > 1)
        {
            TaskSlider.value = 1.0f;
        }
        else
        {
            int targetCnt = ConfigDataT<MissionNoEndData>.dataMap[curID].parameter;
            int taskCnt = DataCenter.Instance.PlayerData.CurEndlessTaskCnt;
            float percent = ((float)taskCnt / (float)targetCnt);
            TaskSlider.value = percent > 1.0f ? 1.0f : percent;
        }
        TaskDsc.SetText(ConfigDataT<MissionNoEndData>.dataMap[curID].missionContent);

        int curRewType = ConfigDataT<MissionNoEndData>.dataMap[curID].rewardType;
        int curRewVal = ConfigDataT<MissionNoEndData>.dataMap[curID].rewardValue;
        StringBuilder sb = new StringBuilder();
        // The reward icon path is the reward type, so type 2 gives Image/CommonIcon/2.
        sb.AppendFormat("Image/CommonIcon/{0}", curRewType);
        RewType.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(sb.ToString()));
        RewValue.SetText("x" + curRewVal.ToString());

        // State 0 shows only the lock tag and hides the task content. State 2 adds the claim
        // button. State 3 shows the gained tag and hides the reward icon and amount.
        GainedTag.SetActive(curState == 3);
        LockTag.SetActive(curState == 0);
        TaskCont.SetActive(curState > 0);

        GainRewBtn.gameObject.SetActive(curState == 2);
        RewType.gameObject.SetActive(curState < 3);
        RewValue.gameObject.SetActive(curState < 3);
    }

    /// <summary>
    /// Zeroes the weekly high score when the last refresh time falls before the most recent Monday
    /// 06:00, then writes both scores to the labels.
    /// </summary>
    private void SetScore()
    {
        var playerData = DataCenter.Instance.PlayerData;

        if(playerData.EndlessRefreshTime < CheckPreScoreFreshTime())
        {
            playerData.WeeklyHighScore = 0;
            DataCenter.Instance.PlayerData = playerData;
        }

        WeeklyScore.SetText("历史最高分: " + playerData.HistoryHighScore);
        HighScore.SetText("本周最高分: " + playerData.WeeklyHighScore);
    }

    /// <summary>
    /// Finds the Monday of the current week at 06:00, counting Sunday as the week's last day.
    /// DayOfWeek runs from Sunday 0 to Saturday 6, so Wednesday gives offset -2 and Monday 0.
    /// Sunday gives 1, which becomes -6 to reach the Monday before. On a Monday before 06:00 the
    /// reset is still due, so the result is the Monday a week before.
    /// </summary>
    private DateTime CheckPreScoreFreshTime()
    {
        DateTime curDate = DateTime.Now;
        int dayOffset = 1 - Convert.ToInt32(curDate.DayOfWeek);
        if (dayOffset > 0)
            dayOffset -= 7;
        curDate = curDate.AddDays(dayOffset);
        DateTime ZeroTime = new DateTime(curDate.Year, curDate.Month, curDate.Day, 6, 0, 0);
        if (ZeroTime > DateTime.Now)
            ZeroTime = ZeroTime.AddDays(-7);

        return ZeroTime;
    }

    /// <summary>
    /// Ignores a click on the item already selected. Otherwise it swaps the highlight and stores
    /// the id, so later shows and the scroll position keep this task.
    /// </summary>
    private void OnClickTask(UITaskItem taskItem)
    {
        if (taskItem == curSelectTask) return;
        if (curSelectTask != null)
            curSelectTask.SetTaskSelect(false);
        taskItem.SetTaskSelect(true);
        curSelectTask = taskItem;
        curSelectTaskID = taskItem.id;
        SetTaskBoard();
    }

    private void OnCklickChara(GameObject go)
    {
        Hide();
        // The panel hides itself before CharacterPanel is created and passes itself as the second
        // argument.
        var panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CharacterPanel>(null, this);
        if (null != panel)
        {
            panel.Show();
        }
    }

    private void OnCklickPet(GameObject go)
    {
        
    }

    private void OnCklickStart(GameObject go)
    {
        // Switches to the GSEndless game state.
        Hide();
        GameStateManager.Instance.pCurrentGS.GetUIPage<CommonPanel>().Hide();
        GameStateManager.Instance.ChangeGS<GSEndless>();
    }

    private void OnCklickBack(GameObject go)
    {
        Hide();
        var panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<MainPanel>();
        if (null != panel)
        {
            panel.Show();
        }
    }

    /// <summary>
    /// Runs RemoveDynamicElements(true) and releases the render unit built in OnShow; the next
    /// OnShow builds the tower and the render unit again.
    /// </summary>
    protected override void OnHide()
    {
        RemoveDynamicElements(true);
        var panel = GameStateManager.Instance.pCurrentGS.GetUIPage<CommonPanel>();
        IdleUnit.ReleaseSourse();
    }
}
