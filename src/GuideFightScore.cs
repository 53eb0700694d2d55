/*
 * Keeps running red and blue totals for the guide fight under keys 1 (red) and 2 (blue). Each
 * "red,blue" string passed to SetScore is added onto these totals, and both totals are then pushed
 * to the PvP score panel when that panel exists. Start registers the instance and adds an initial
 * "0,3".
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideFightScore : MonoBehaviour
{
    static GuideFightScore inst;
    public static GuideFightScore Instance
    {
        get
        {
            return inst;
        }
    }

    int redNum = 0;
    int blueNum = 0;

    public Dictionary<int, int> fightScore = new Dictionary<int, int>();

    void Start()
    {
        inst = this;

        SetScore("0,3");
    }

    public void SetScore(string sc)
    {
        string[] score = sc.Split(',');
        if (score != null && score.Length > 0)
        {
            redNum = int.Parse(score[0]);
            blueNum = int.Parse(score[1]);
        }

        if (!fightScore.ContainsKey(2))
        {
            fightScore.Add(2, blueNum);
        }
        else
        {
            // Totals accumulate: after Start's "0,3", a call with "1,2" leaves key 1 at 1 and key
            // 2 at 5.
            fightScore[2] += blueNum;
        }

        if (!fightScore.ContainsKey(1))
        {
            fightScore.Add(1, redNum);
        }
        else
        {
            fightScore[1] += redNum;
        }

        if (warGUIPvpTc.Instance)
        {
            warGUIPvpTc.Instance.scoreRefresh(fightScore[1], fightScore[2]);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
