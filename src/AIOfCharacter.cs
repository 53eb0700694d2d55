/*
 * Runs a character's AI as a score-driven choice of strategy. The DoThink coroutine wakes every
 * thinkInterval, and while the role is alive CheckEnemy picks the nearest visible enemy from
 * EnemyInCollider. Gaining or losing a target moves the fighting score in MessageOfEnvironment
 * through SetMessage, and DecisionMaking then starts the Patrol or Fighting coroutine for the top
 * strategy. Those coroutines loop only while CurrentDecision still equals their strategy, so
 * switching the decision ends them at their next check. On death Initialize resets the scores and
 * DoThink clears the target, and movement and attacks go through the locomotion and AutoFighting
 * components.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class AIOfCharacter : UnityEngine.MonoBehaviour
{
    public enum Strategy { fighting, defense, patrol, supply, rescue, assists, evasive, follow, nul }
    public AutoFighting m_af;
    public MessageForAI messageForAI;
    public RoleAttributeBase role;
    public CharacterOperateDriving locomotion;
    public float actInterval = 3;
    public float[] actInterval_Mode;
    public float thinkInterval = 1;
    public float[] thinkInterval_Mode;
    /// <summary>
    /// 理想距离：超过此距离时向目标靠近，每次前进 combatdistance - dadageRange，默认 10 - 5 = 5。
    /// </summary>
    public float combatdistance = 10;       //战斗中的理想距离
    public float[] combatdistance_Mode;       //战斗中的理想距离
    /// <summary>
    /// 同时也是 Fighting 里每个目标点随机偏移的半径。
    /// </summary>
    public float dadageRange = 5;             //pk的时候 敌人离理想距离的范围
    /// <summary>
    /// 超出此距离时当前目标不会被直接丢弃，只是要和别的敌人一起按最近距离重新比较（见 GetEnemy）。
    /// </summary>
    public float abandCurTargetDis = 10;     //追击的时候 敌人走出此距离就放弃追击
    public float followRange = 5;
    public Strategy CurrentDecision = Strategy.patrol;
    /// <summary>
    /// 为空表示没有敌人，CheckEnemy 就是靠比较它的变化来加减战斗分。
    /// </summary>
    RoleAttributeBase curTarget = null;
    public RoleAttributeBase master2Follow;

    /// <summary>
    /// 每种策略的分数，DecisionMaking 选最高分的一项。Initialize 之后只有 patrol 为 9，所以一次 fighting +10 得 10 就能胜出，-10 回到
    /// 0 后又让位给 patrol。
    /// </summary>
    Dictionary<Strategy, int> MessageOfEnvironment = new Dictionary<Strategy, int>();

    public List<RoleAttributeBase> EnemyInCollider = new List<RoleAttributeBase>();
    public List<RoleAttributeBase> FriendInCollider = new List<RoleAttributeBase>();



    /// <summary>
    /// range 为零或负数时保留原来的 followRange。
    /// </summary>
    public void SetMaster(RoleAttributeBase role, float range)
    {
        master2Follow = role;
        if (range > 0)
        {
            followRange = range;
        }
    }

    public List<RoleAttributeBase> GetEnemyInCollider()
    {
        return EnemyInCollider;
    }

    void Awake()
    {
        if (m_af == null)
            m_af = GetComponent<AutoFighting>();

        if (!messageForAI)
            messageForAI = GetComponent<MessageForAI>();

        if (!role)
            role = GetComponent<RoleAttributeBase>();

        if(!locomotion)
            locomotion = GetComponent<CharacterOperateDriving>();


    }
    /// <summary>
    /// Initialize 把 CurrentDecision 设为 nul，所以紧接着的 DecisionMaking 会按初始分数选 patrol 并启动巡逻。
    /// </summary>
    void Start()
    {
        Initialize();
        DecisionMaking();

        StartCoroutine(DoThink());
    }

    /// <summary>
    /// DoThink 每次等待时都重新读 thinkInterval，所以新值从下一轮开始生效。
    /// </summary>
    public void SetGuideAIInfo(float value, float value2)
    {
        actInterval = value;
        thinkInterval = value2;
    }

    /// <summary>
    /// 角色死亡后和刚启动时都调用这里；把 CurrentDecision 设为 nul，DoThink 下一轮就会重新决策。
    /// </summary>
    public void Initialize()
    {
        MessageOfEnvironment.Clear();
        MessageOfEnvironment.Add(Strategy.assists,  0);
        MessageOfEnvironment.Add(Strategy.defense,  0);
        MessageOfEnvironment.Add(Strategy.evasive,  0);
        MessageOfEnvironment.Add(Strategy.fighting, 0);
        MessageOfEnvironment.Add(Strategy.follow,   0);
        MessageOfEnvironment.Add(Strategy.patrol,   9);
        MessageOfEnvironment.Add(Strategy.rescue,   0);
        MessageOfEnvironment.Add(Strategy.supply,   0);
        EnemyInCollider.Clear();
        FriendInCollider.Clear();
        CurrentDecision = Strategy.nul;
    }


    IEnumerator DoThink()
    {
        while(true)
        {
            if (role == null || (role && role.IsDead()))
            {
                // 这里的判断让重置在每次死亡时只做一次，因为 Initialize 会把决策设为 nul。
                if (CurrentDecision != AIOfCharacter.Strategy.nul)
                {
                    Initialize();
                    curTarget = null;
                    m_af.SetTarget(null);
                }
                yield return new WaitForSeconds(thinkInterval);
                continue;
            }
            yield return new WaitForSeconds(thinkInterval);

            // 复活后决策仍是 nul，这一步会重新选出 patrol。
            if (CurrentDecision == Strategy.nul)
            {
                DecisionMaking();
            }
            else
            {
                // A decision changed by CheckEnemy is executed by SetMessage, so a strategy
                // coroutine is not started twice.
                CheckEnemy();
            }
        }     
    }

    //范围扫描一遍仇恨列表
    void CheckEnemy()
    {
        RoleAttributeBase target = GetEnemy(this.EnemyInCollider);
        if (curTarget == target)
        {
            // 没有敌人时仍处于战斗，就继续扣战斗分，直到 patrol 的分数重新领先。
            if (target == null && CurrentDecision == Strategy.fighting)
            {
                SetMessage(Strategy.fighting, -10);
            }
            return;
        }else
        {
            // The new target is in place before SetMessage starts the strategy it chooses.
            RoleAttributeBase lastTarget = curTarget;
            curTarget = target;
            // 只有从无目标变成有目标、或者从有目标变成无目标时才改分数；从一个敌人换到另一个敌人时不改分数，Fighting 循环会直接改追新的 curTarget。
            if(lastTarget == null)
            {
                SetMessage(Strategy.fighting, 10);
            }
            else if(target == null)
            {
                SetMessage(Strategy.fighting, -10);
            }
        }
        // AutoFighting follows a lost or switched target too.
        m_af.SetTarget(curTarget);
    }


    /// <summary>
    /// 只有 patrol 和 fighting 会启动协程，其余策略在这里不做任何事。
    /// </summary>
    void ExecutiveDecisions()
    {
        switch (CurrentDecision)
        {
            case Strategy.patrol:
                StartCoroutine(Patrol());
                break;
            case Strategy.assists:
                break;
            case Strategy.defense:
                break;
            case Strategy.evasive:
                break;
            case Strategy.fighting:
                StartCoroutine(Fighting());
                break;
            case Strategy.follow:
                break;
            case Strategy.rescue:
                break;
            case Strategy.supply:
                break;
        }
    }

    /// <summary>
    /// 有主人时跟随主人，否则在 PathingPoint 里随机挑点巡逻。
    /// </summary>
    IEnumerator Patrol()
    {
        if(master2Follow != null)//跟随
        {
            float tick = 0;
            while (CurrentDecision == Strategy.patrol)
            {
                // 还在移动时每 0.5 秒检查一次，最多等 4 秒（8 次），之后不管是否到达都开始下一步。
                if (locomotion.GetRemainingDistance() != 0 && tick < 4)
                {
                    yield return new WaitForSeconds(0.5f);
                    tick = tick + 0.5f;
                    continue;
                }
                tick = 0;
                yield return new WaitForSeconds(actInterval);
                // 目标点 = 主人位置 + 半径 followRange 以内的水平随机偏移。
                Vector2 rand = UnityEngine.Random.insideUnitCircle * followRange;
                Vector3 targetPos = master2Follow.transform.position;
                if (Vector3.Distance(targetPos, transform.position) < followRange && UnityEngine.Random.value < 0.8f)
                {
                    //跟的过近的时候 1/5的概率不跳转动作 目的是 ai不出边返回
                    yield return new WaitForSeconds(0.5f);
                    continue;
                }
                targetPos += new Vector3(rand.x, 0, rand.y);
                locomotion.SetDestination(-1, targetPos);
            }
        }else
        {
            int index = 0;
            // 没有巡逻点时协程立即结束，角色原地不动。
            if (PathingPoint.Points.points.Count > 0)
            {
                while (CurrentDecision == Strategy.patrol)                                       //很傻的巡逻
                {
                    // 没有超时，要等 GetRemainingDistance 恰好为 0 才会选下一个点。
                    if (locomotion.GetRemainingDistance() != 0)
                    {
                        yield return new WaitForSeconds(1);
                        continue;
                    }

                    yield return new WaitForSeconds(actInterval);
                    index = UnityEngine.Random.Range(0, PathingPoint.Points.points.Count);
                    Vector2 rand = UnityEngine.Random.insideUnitCircle * 3;
                    Vector3 targetPos = PathingPoint.Points.points[index].transform.position;
                    targetPos += new Vector3(rand.x, 0, rand.y);
                    locomotion.SetDestination(-1, targetPos);
                }
            }
        }
    }


    public void Assists()
    {
    }

    public void Defense()
    {
    }

    public void Evasive()
    {
    }

    //1战士 2法师 3弓箭手
    public void SetMode(int mode)
    {
        if(actInterval_Mode.Length > mode)
        {
            actInterval = actInterval_Mode[mode];
        }
        if (thinkInterval_Mode.Length > mode)
        {
            thinkInterval = thinkInterval_Mode[mode];
        }
        if (combatdistance_Mode.Length > mode)
        {
            combatdistance = combatdistance_Mode[mode];
        }
    }

    //判断地方角色能否被看到
    public bool CanSeeTarget(RoleAttributeBase role)
    {
        // 这里用的是 Unity 对象的布尔转换，null 或已销毁的对象都视为看不见。
        if(role == false)
        {
            return false;
        }
        Transform eye = this.role.transform;
        // assistTrans 超过 2 项时用第三项作为视线的起点或终点，否则用角色根节点。
        if (this.role.assistTrans.Length > 2)
        {
            eye = this.role.assistTrans[2];
        }

        Transform target = role.transform;
        if (role.assistTrans.Length > 2)
        {
            target = role.assistTrans[2];
        }

        RaycastHit hit;
        // 只检测 Sceneobject 和 SceneobjectTerrain 两个层，两点之间命中任何一个就算被遮挡，其他层的物体不挡视线。
        if(Physics.Raycast(eye.position, target.position - eye.position, out hit, Vector3.Distance(target.position,eye.position),
            ((1 << LayerMask.NameToLayer("Sceneobject")) + (1 << LayerMask.NameToLayer("SceneobjectTerrain")))))
        {
            return false;
        }
        return true;
    }

    public RoleAttributeBase GetEnemy(List<RoleAttributeBase> targets)
    {
        // 当前目标仍然可见、活着并且在 abandCurTargetDis 以内时直接保留，不再扫描。
        if(curTarget != null)
        {
            if (CanSeeTarget(curTarget) && !curTarget.IsDead())
            {
                if((curTarget.transform.position - transform.position).magnitude < abandCurTargetDis)
                {
                    return curTarget;
                }
            }
        }

        RoleAttributeBase target = null;
        if (targets.Count > 0)
        {
            // 只考虑 100 以内的敌人。例：可见敌人在 12 和 30，返回 12 那个；当前目标在 11 虽然没通过上面的检查，但在这里仍会作为最近者被选回。
            float dis = 100;
            List<RoleAttributeBase> willDelete = new List<RoleAttributeBase>();

            foreach (RoleAttributeBase re in targets)
            {

                if (re)
                {
                    if (re.IsDead() == false && CanSeeTarget(re))
                    {
                        float distance = (re.transform.position - transform.position).magnitude;
                        if (distance < dis)
                        {
                            dis = distance;
                            target = re;
                        }
                    }
                }
                else
                {
                    // 已销毁的条目先记下来，循环结束后再删，因为在 foreach 中修改列表会抛异常。
                    willDelete.Add(re);
                }
            }
            if (willDelete.Count > 0)
            {
                foreach (RoleAttributeBase p in willDelete)
                {
                    DestoryPlayerFromList(p);
                }
            }
        }
        return target;
    }

    IEnumerator Fighting()
    {
        /*
         * 决定移动还是释放技能
         */


        m_af.SetTarget(curTarget);
        m_af.AttackTarget();

        Vector3 targetPos = transform.position;
        while(CurrentDecision == Strategy.fighting && curTarget != null)
        {
            targetPos = transform.position;
            // 超出 combatdistance 时沿目标方向前进 combatdistance - dadageRange。例：默认 10 和 5，目标在 20 外，就前进
            // 5；否则在原地附近随机走动。
            if (Vector3.Distance(curTarget.transform.position, transform.position) > combatdistance)
            {
                targetPos = transform.position + (curTarget.transform.position - transform.position).normalized * (combatdistance - dadageRange);
            }
            Vector2 rand = UnityEngine.Random.insideUnitCircle * dadageRange;
            targetPos += new Vector3(rand.x, 0, rand.y);

            locomotion.SetDestination(curTarget.m_Player.objid, targetPos);
            // 等待时间 = 路程 / 移动速度 + actInterval。例：5 的路程、速度 5，等 1 + 3 = 4 秒后再重新计算位置。
            yield return new WaitForSeconds((targetPos - transform.position).magnitude / locomotion.GetCurMoveSpd() + actInterval);

        }
    }

    /// <summary>
    /// 字典里没有的策略（例如 nul）不改任何分数，只重新决策。
    /// </summary>
    public void SetMessage(Strategy st, int addvalue)
    {
        if (MessageOfEnvironment.ContainsKey(st))
        {
            MessageOfEnvironment[st] += addvalue;
        }
        DecisionMaking();
    }


    void DecisionMaking()
    {
        Strategy key = CurrentDecision;
        // 从 0 开始并且要求严格大于，所以只有正分的策略才能胜出；都不是正分时保持当前决策。
        int maxScore = 0;
        foreach (KeyValuePair<Strategy, int> pair in MessageOfEnvironment)
        {
            if(pair.Value > maxScore)
            {
                maxScore = pair.Value;
                key = pair.Key;
            }
        }
        if(key != CurrentDecision)
        {
            CurrentDecision = key;
        }
        // 决策没有变化时也会执行。
        ExecutiveDecisions();
    }

    public void Follow()
    {

    }

    public void Rescue()
    {
    }

    public void Supply()
    {
    }

    
    /// <summary>
    /// 先在敌人列表里找，只有不在敌人列表时才从友方列表删除。
    /// </summary>
    public void DestoryPlayerFromList(RoleAttributeBase go)
    {
        if (EnemyInCollider.Contains(go))
        {
            EnemyInCollider.Remove(go);
        }
        else if (FriendInCollider.Contains(go))
            FriendInCollider.Remove(go);
    }
}
