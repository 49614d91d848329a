/*
 * Keeps per-role state and level in two dictionaries keyed by base role ID, read from SystemConfig
 * when the object is built. SaveConfigData writes them back and persists them. In RoleStateDic,
 * bit 0 marks the role as owned and bit n marks skill slot n as unlocked. Levelling up checks
 * ownership and RoleData's maxGrde, then sets skill bits from the new level.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleDataHandle  
{
    public RoleDataHandle()
    {
        // Loading happens in the constructor, so SystemConfig must already hold its data before
        // this object is created.
        LoadConfigData();
    }

    /// <summary>
    /// Key = 基础ID
    /// </summary>
    public Dictionary<int, int> RoleStateDic { get; set; }
    /// <summary>
    /// Key = 基础ID
    /// </summary>
    public Dictionary<int, int> RoleLevelDic{ get;  set; }

    // 当前选中的角色ID
    public int curRoleID { get; set; }

    /// <summary>
    /// 钻石不足 撤销解锁
    /// </summary>
    public void LockRole(int roleID)
    {
        // Setting the value to 0 clears the skill bits as well as ownership. Unknown IDs are
        // ignored.
        if(RoleStateDic.ContainsKey(roleID))
        {
            RoleStateDic[roleID] = 0;
        }
    }

    // 过关结束后 重新设置角色
    public void ReInitRole(int roleID)
    {
        if(!RoleStateDic.ContainsKey(roleID)
            || !RoleLevelDic.ContainsKey(roleID))
        {
            return;
        }
        // 由于切换关卡 无法使用装备 暂时设置解锁状态为2 拥有装备但是不能使用
        RoleStateDic[roleID] = 2;             
        // State 2 leaves bit 0 clear, so CheckRoleUnlock returns false from now on. Level 1 makes
        // BindIdWithLevel return the base ID itself.
        RoleLevelDic[roleID] = 1;             
    }

    public void UnlockRole(int roleID)
    {
        if(!RoleStateDic.ContainsKey(roleID)
            || !RoleLevelDic.ContainsKey(roleID))
        {
            return;
        }
        // The OR keeps any skill bits already set; for example, state 2 becomes 3.
        RoleStateDic[roleID] |= 1;      // 拥有   
    }

    // 检查角色是否被解锁
    public bool CheckRoleUnlock(int id)
    {
        if(!RoleStateDic.ContainsKey(id))
        {
            return false;
        }
        // Only bit 0 counts here: state 2 gives false and state 3 gives true.
        return (RoleStateDic[id] & 1) > 0;
    }

    public bool AddRoleLevel(int id, int num = 1)
    {
        if(!CheckRoleUnlock(id)
            || CheckIsLevelMax(id))
        {
            return false;
        }
        // Clamps only when the new level would pass the cap. With level 3, num 2 and max 4, the
        // test is 3+1>=4, so the level is clamped to 4. With level 2, num 2 and max 4, the test is
        // 3>=4, which is false, so the plain add gives 4.
        if(CheckIsLevelMax(id, num - 1))
        {
            TipData tipdata = new TipData(EnumDataDef.TipType.Confirm, "已到达最大等级");
            DLTipPanel proPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTipPanel>(tipdata);
            proPanel.Show();
            RoleLevelDic[id] = ConfigDataT<RoleData>.dataMap[id].maxGrde;
        }
        else
        {
            RoleLevelDic[id] += num;
        }
        // Only sets skill bits from the new level and never clears them.
        ConfigSkillUnlock(id);
        return true;
    }

    // 检查是否满级
    public bool CheckIsLevelMax(int id, int upLv = 0)
    {
        // An unknown ID logs an error and is treated as not at max level.
        if(!RoleLevelDic.ContainsKey(id))
        {
            Logger.Error("No Such Role!");
            return false;
        }
        int curLv = RoleLevelDic[id];
        // upLv lets a caller test a future level, for example whether curLv + upLv would reach
        // maxGrde.
        return (curLv + upLv >= ConfigDataT<RoleData>.dataMap[id].maxGrde);
    }

    // 基础 + lv - 1 (从0开始) = 实际ID
    public int BindIdWithLevel(int id)
    {
        // Level 1 maps to the base ID; for example, base 1101 at level 3 gives 1103. The indexer
        // throws if the ID has no level entry.
        return RoleLevelDic[id] - 1 + id;
    }

    // 技能位置2 enum 1 技能解锁状态 右使第一位为 0 二位运算 来判断
    //               技能位置3 enum 2 
    //               技能位置4 enum 3    ... 
    public bool CheckRoleSkillUnlock(int roleId, int skillPos)
    {
        // Bit 0 is ownership, so skill slots start at bit 1. For example, state 5 (binary 101) is
        // owned with slot 2 unlocked.
        int skilLockstate = RoleStateDic[roleId];
        return (skilLockstate & (1 << skillPos)) > 0; 
    }

    /// <summary>
    /// Configs the skill unlock. 读关卡的解锁值 
    /// </summary>
    /// <param name="roleID">Role I.</param>
    public void ConfigSkillUnlock(int roleID)
    {
        // Entry i of skillLockGrade is the level needed for skill slot i+1. For example, grades
        // [2, 5] at level 3 set only bit 1.
        int roleLv = RoleLevelDic[roleID];
        List<int> skillLevelUnlockList = ConfigDataT<RoleData>.dataMap[roleID].skillLockGrade;
        for(int i = 0; i < skillLevelUnlockList.Count; i ++)
        {
            if(roleLv >= skillLevelUnlockList[i])
            {
                UnlockRoleSkill(roleID, i + 1);
            }
        }
    }
    /// <summary>
    /// 技能位置2 enum 1 技能解锁状态 右使第一位为 0 二位运算 来判断
    ///               技能位置3 enum 2 
    ///               技能位置4 enum 3    ... 
    /// </summary>
     public bool UnlockRoleSkill(int roleId, int skillPos)
    {
        if(!RoleStateDic.ContainsKey(roleId))   // 此角色数据不存在
        {
            Logger.Error("No Such Role!");
            return false;
        }
        int skillLockstate = RoleStateDic[roleId];
        // For skillPos 1 or more, a set bit masks to at least 2, so an already unlocked slot
        // returns false.
        if((skillLockstate & (1 << skillPos)) > 1)// 是否已经解锁了技能
        {
            return false;
        }
 
        skillLockstate |= (1 << skillPos);      // 拥有技能
        
        // The int was copied out of the dictionary, so the new value must be stored back.
        RoleStateDic[roleId] = skillLockstate;
        return true;
    }
    /// <summary>
    /// 判断角色是否解锁
    /// </summary>
    public bool isRole(int id)
    {
        // Checks only that the ID has an entry, so state 0 still gives true. CheckRoleUnlock is
        // the method that reads ownership.
        bool isRole = false;
        if(RoleStateDic.ContainsKey(id))
        {
            isRole = true;
        }
        return isRole;
    }

    public void LoadConfigData()
    {
        // Takes whatever SystemConfig currently holds for states, levels and the selected role.
        RoleStateDic = SystemConfig.Instance.RoleStateDic;
        RoleLevelDic = SystemConfig.Instance.RoleLevelDic;  // <角色ID 等级>
        curRoleID = SystemConfig.Instance.curRoleID;
    }

    public void SaveConfigData()
    {
        // The fields are written to SystemConfig before SaveConfig, so the persisted data matches
        // the current state.
        SystemConfig.Instance.RoleStateDic = RoleStateDic;  // 角色状态
        SystemConfig.Instance.RoleLevelDic = RoleLevelDic;
        SystemConfig.Instance.curRoleID = curRoleID;        
        SystemConfig.SaveConfig();
    }
}
