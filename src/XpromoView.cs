/*
 * Cross-promotion panel that plays videos of configured entries and opens the store page of the
 * entry on screen when tapped. A random entry is chosen on Awake and on every enable. When a clip
 * reaches its end, the index advances and wraps to 0, so entries play in a loop. Pressing scales
 * the view to 95% of the scale captured in Awake, and releasing restores it.
 */
using System;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.EventSystems;

[Serializable]
public class XpromoEntry
{
    public string Name;
    public string AppStoreAppId;
    public string GooglePlayAppId;
    public VideoClip VideoClip;

    static TrackingService TrackingService
    {
        get { return TrackingService.Instance; }
    }

    public void Open()
    {
        // Tracking runs before the store is opened.
        TrackingService.TrackXpromo(this);
        var url = "market://details?id=" + GooglePlayAppId;
        Application.OpenURL(url);
    }
}

public class XpromoView : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public VideoPlayer VideoPlayer;
    public UiLabel Title;

    Vector3 _initialScale;
    XpromoEntry[] _xpromoEntries;
    int _currentEntry;

    void Awake()
    {
        _initialScale = transform.localScale;
        // An empty XpromoEntries array makes the indexing below throw.
        _xpromoEntries = Contexts.sharedInstance.config.service.XpromoEntries;

        VideoPlayer.loopPointReached += OnVideoComplete;
        _currentEntry = RandomService.View.Int(0, _xpromoEntries.Length);
        ShowXpromoEntry(_xpromoEntries[_currentEntry]);
    }

    void ShowXpromoEntry(XpromoEntry entry)
    {
        VideoPlayer.clip = entry.VideoClip;
        Title.Text = entry.Name;
        VideoPlayer.Play();
    }

    void OnEnable()
    {
        // On first activation OnEnable runs right after Awake, so the Awake choice is immediately
        // replaced by a second random pick.
        _currentEntry = RandomService.View.Int(0, _xpromoEntries.Length);
        ShowXpromoEntry(_xpromoEntries[_currentEntry]);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            // Playback resumes when the app returns from pause; nothing is done on pausing.
            VideoPlayer.Play();
        }
    }

    void OnVideoComplete(VideoPlayer source)
    {
        // With 3 entries, index 2 advances to 3, which wraps to 0.
        _currentEntry++;
        if (_currentEntry >= _xpromoEntries.Length) {
            _currentEntry = 0;
        }
        ShowXpromoEntry(_xpromoEntries[_currentEntry]);
    }

    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        // Scaling from _initialScale rather than the current scale keeps repeated presses from
        // shrinking the view further.
        transform.localScale = _initialScale * 0.95f;
    }

    #endregion

    #region IPointerUpHandler implementation

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.localScale = _initialScale;
    }

    #endregion

    #region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData eventData)
    {
        // This opens whichever entry is current, and OnVideoComplete keeps that index matched to
        // the playing clip.
        _xpromoEntries[_currentEntry].Open();
    }

    #endregion
}
