/*
 * Plays scenario dialogue clips through the AudioSource on the same GameObject, which Awake
 * fetches once. Each public method picks a clip from its list by index and passes it to Play.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音管理，和JinRongExperienceManager挂在同一物体上，用同一物体上的AudioSource播放
/// </summary>
public class AudioManager : MonoBehaviour
{
    public List<AudioClip> ScenarioTwoAudios = new List<AudioClip>();//情景二对话（0-4）
    public List<AudioClip> ScenarioFourAudios = new List<AudioClip>();//情景四对话（0-10）

    private AudioSource _audioSource;

    void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// 播放情景二的第index段对话
    /// </summary>
    public void PlayScenarioTwoAudio(int index)
    {
        // An index outside the list throws ArgumentOutOfRangeException, because nothing checks it
        // first.
        Play(ScenarioTwoAudios[index]);
    }

    /// <summary>
    /// 播放情景四的第index段对话
    /// </summary>
    public void PlayScenarioFourAudio(int index)
    {
        Play(ScenarioFourAudios[index]);
    }

    // 换上新的片段从头播放，上一段即停
    private void Play(AudioClip clip)
    {
        _audioSource.clip = clip;
        _audioSource.Play();
    }
}
