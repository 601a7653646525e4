using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Rewarded video ads. ShowRewardAd calls onReward when the ad was watched to the end and closed,
/// and onFail (which may be null) when no ad could be shown or it was closed early.
/// </summary>
public class AdMob : MonoBehaviour
{
    public string m_RewardAdId;

    private static AdMob m_Inst;
    private RewardBasedVideoAd m_RewardAd;
    private UnityAction m_OnReward;
    private UnityAction m_OnFail;
    private bool m_bRewarded;

    public static AdMob GetInst()
    {
        if (m_Inst == null)
        {
            m_Inst = FindObjectOfType<AdMob>();
        }
        return m_Inst;
    }

    private void Awake()
    {
        m_RewardAd = RewardBasedVideoAd.Instance;
        m_RewardAd.OnAdRewarded += OnAdRewarded;
        m_RewardAd.OnAdClosed += OnAdClosed;
        LoadRewardAd();
    }

    private void OnDestroy()
    {
        m_RewardAd.OnAdRewarded -= OnAdRewarded;
        m_RewardAd.OnAdClosed -= OnAdClosed;
    }

    private void LoadRewardAd()
    {
        m_RewardAd.LoadAd(new AdRequest.Builder().Build(), m_RewardAdId);
    }

    public void ShowRewardAd(UnityAction onReward, UnityAction onFail)
    {
        if (!m_RewardAd.IsLoaded())
        {
            onFail?.Invoke();
            LoadRewardAd();
            return;
        }
        m_OnReward = onReward;
        m_OnFail = onFail;
        m_bRewarded = false;
        m_RewardAd.Show();
    }

    private void OnAdRewarded(object sender, Reward reward)
    {
        m_bRewarded = true;
    }

    private void OnAdClosed(object sender, EventArgs args)
    {
        if (m_bRewarded)
            m_OnReward?.Invoke();
        else
            m_OnFail?.Invoke();
        m_OnReward = null;
        m_OnFail = null;
        LoadRewardAd();
    }
}
