/*
 * Tracks stars and a horizontal gauge for the current score. setGauge takes each new score, lights
 * every star whose threshold it meets, stores the star count and score in scGlobal, then has
 * fillGauge stretch the gauge's x scale piecewise between three fixed marks, one per star. litStar
 * shows a star and, the first time only, plays a sound and flies a particle effect onto it.
 */
using UnityEngine;

using System.Collections.Generic;
using DG.Tweening;

using ELNOVO.Manager;
using Util;

using TELLAVEL.Global;
using CodeStage.AntiCheat.ObscuredTypes;

public class scScore : MonoBehaviour {


    public GameObject goGauge;
    public GameObject goScore;

    public List<GameObject> goStar;
    /// <summary>
    /// One flag per star, set after its effect has played so later calls only keep the star active.
    /// </summary>
    List<bool> bStarEff;

    int lastScore;
    int maxScore;

    /// <summary>
    /// The three star thresholds in rising order, loaded on a call with score 0.
    /// </summary>
    List<int> currentData;
    public int m_currStarPoint = 0;

    /// <summary>
    /// Gauge x scale at each star threshold; the gauge grows from 0 through these marks in three
    /// linear segments.
    /// </summary>
    float STAR_1_RATE = 38.0f;
    float STAR_2_RATE = 103.0f;
    float STAR_3_RATE = 188.0f;

    float vGaugeScale = 1.0f;

    void Awake()
    {
        for (int i = 0; i < goStar.Count; i++)
        {
            if (goStar[i] != null)
                goStar[i].SetActive(false);
        }

        if(scDefine.PLATFORM == scDefine.VERSION.MOBILE)
        {
            vGaugeScale = 1.0f;
        }
        else
        if(scDefine.PLATFORM == scDefine.VERSION.PAD)
        {
            vGaugeScale = 0.65f;
        }

        currentData = new List<int>();

        bStarEff = new List<bool>();

        for (int i = 0; i < 3;i++)
            bStarEff.Add(false);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The thresholds and maxScore load only when _score is 0, so a call with 0 has to come first
    /// for stars to light or the gauge to move.
    /// </summary>
    public void setGauge(int _score)
    {
        if(_score == 0)
        {
            maxScore = LevelProfile.main.thirdStarScore;

            currentData.Add(LevelProfile.main.firstStarScore);
            currentData.Add(LevelProfile.main.secondStarScore);
            currentData.Add(LevelProfile.main.thirdStarScore);

        }

        int nStarPoint = 0;
        // Thresholds are checked in rising order, so nStarPoint ends as one more than the index of
        // the highest threshold reached.
        for (int i = 0; i < currentData.Count; i++)
        {
            if (_score >= currentData[i])
            {
                litStar(i);
                nStarPoint = i + 1;
            }
        }

        m_currStarPoint = nStarPoint;

        // maxScore stays 0 until the initial call, which leaves the gauge untouched before
        // thresholds exist.
        if (maxScore > 0)
        {
            lastScore = _score;

            float fScore = Mathf.Min(188, (float)_score / (float)(maxScore));

            fillGauge(fScore);
        }

        scGlobal.iIGameStarPoint = m_currStarPoint;
        scGlobal.iIGameScore = _score;
    }

    /// <summary>
    /// _rate only decides whether the gauge is emptied; otherwise its length comes from lastScore
    /// and m_currStarPoint. E.g. thresholds 1000, 2000, 4000 and score 3000 give two stars, step
    /// (3000 − 2000) / 2000 = 0.5 and scale 103 + 85 × 0.5 = 145.5.
    /// </summary>
    public void fillGauge(float _rate)
    {

        if (_rate == 0)
        {
            // Mathf.Min(STAR_3_RATE, 0) is 0, so a zero score collapses the gauge.
            goGauge.transform.localScale = new Vector3(Mathf.Min(STAR_3_RATE,0), 1.0f, 1.0f);
        }
        else if (m_currStarPoint < 1)
        {
            float starBasePoint = (float)currentData[0];

            float step = (lastScore) / (starBasePoint);

            // Below the first star the gauge covers 0 to 38 in proportion to score over the first
            // threshold.
            goGauge.transform.localScale = new Vector3(step * STAR_1_RATE, 1.0f, 1.0f);
        }
        else if (m_currStarPoint < 2)
        {
            float starBasePoint = (float)(currentData[1] - currentData[0]);
            float step = (lastScore - currentData[0]) / (starBasePoint);


            float scaleValue = STAR_1_RATE + (STAR_2_RATE - STAR_1_RATE) * step;

            goGauge.transform.localScale = new Vector3(scaleValue, 1.0f, 1.0f);
        }
        else if (m_currStarPoint < 3)
        {
            float starBasePoint = (float)(currentData[2] - currentData[1]);
            float step = (lastScore - currentData[1]) / (starBasePoint);


            float scaleValue = STAR_2_RATE + (STAR_3_RATE - STAR_2_RATE) * step;

            goGauge.transform.localScale = new Vector3(Mathf.Min(STAR_3_RATE, scaleValue), 1.0f, 1.0f);
        }
        else if (m_currStarPoint == 3)
        {
            goGauge.transform.localScale = new Vector3(STAR_3_RATE, 1.0f, 1.0f);
        }
    }

    /// <summary>
    /// Out-of-range ids and missing star objects are ignored.
    /// </summary>
    void litStar(int _id)
    {

        if (goStar.Count <= _id || _id < 0)
            return;
        if (goStar[_id] != null)
        {
            goStar[_id].SetActive(true);
            if (!bStarEff[_id])
            {
                SoundMgr.Inst.PlaySFX("24_Star_Twinkle");


                GameObject starEffect = Utils.LoadPrefabTA("ingame/Effect/test/star");

                if (scDefine.PLATFORM == scDefine.VERSION.MOBILE)
                {
                    starEffect.transform.localPosition = Vector2.zero;
                }
                else
                if (scDefine.PLATFORM == scDefine.VERSION.PAD)
                {
                    starEffect.transform.localPosition = new Vector2(0.312f, 0.0f);
                }

                starEffect.transform.localScale = new Vector3(0.7f, 0.7f, 1.0f);
                starEffect.name = "eff_star";
                

                // The effect waits for its particle duration, moves to the star in 0.15 s and
                // shrinks in 0.15 s; destroying it at duration + 0.3 s matches the end of that
                // sequence.
                float duration = starEffect.GetComponentInChildren<ParticleSystem>().duration;

                var seq = DOTween.Sequence();

                seq.AppendInterval(duration);
                seq.Append(starEffect.transform.DOMove(new Vector2(goStar[_id].transform.position.x, goStar[_id].transform.position.y), 0.15f));
                seq.Append(starEffect.transform.DOScale(new Vector3(0.2f, 0.2f, 1.0f), 0.15f));

                DestroyObject(starEffect, duration + 0.3f);
            }
            bStarEff[_id] = true;
        }
    }
}
