/*
 * Shows one toast at a time above a header and keeps later toasts in a queue sorted by priority,
 * with no duplicates. QueueToast shows a toast at once when none is current and otherwise queues
 * it. CloseCurrentToast closes the current toast and shows the next valid queued one after a 0.2 s
 * delay. Activate must be called before the per-frame HandleUpdate runs. HandleUpdate counts down
 * the display time and eases the header toward the current toast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ToastManager : FContainer
{
    private List<Toast> _futureToasts = new List<Toast>();
    private Toast _currentToast;
    private bool _isActivated;
    /// <summary>
    /// Seconds left before the current toast closes. While a panel or popup is showing it is reset
    /// to the full duration, so the countdown starts over once they close.
    /// </summary>
    private float _timeUntilRemove;
    private bool _isFirstRun = true;

    public ZooHeader header;

    public ToastManager()
    {
        AddChild(header = new ZooHeader());
        header.y = Config.HALF_HEIGHT;
    }

    public void Activate()
    {
        if (_isActivated) return;
        _isActivated = true;

        if (_currentToast != null)
        {
            _timeUntilRemove = _currentToast.duration;
        }

        ListenForUpdate(HandleUpdate);
    }

    public void Deactivate()
    {
        if (!_isActivated) return;
        _isActivated = false;

        RemoveListenForUpdate();
    }

    private void HandleUpdate()
    {
        if (_currentToast != null)
        {
            if (_currentToast.IsValid())
            {
                if (Core.panelManager.IsShowing() || Core.popupManager.IsShowing())
                {
                    _timeUntilRemove = _currentToast.duration;
                }
                else
                {
                    _timeUntilRemove -= Time.deltaTime;
                    if (_timeUntilRemove <= 0)
                    {
                        CloseCurrentToast();
                    }
                }
            }
            else
            {
                CloseCurrentToast();
            }
        }

        if (_currentToast == null)
        {
            // With no toast, the header eases a tenth of the remaining gap per frame back to
            // HALF_HEIGHT. For example, a gap of 200 closes by 20 this frame.
            header.y += (Config.HALF_HEIGHT - header.y) / 10f;
        }
        else
        {
            // Below the toast, the header eases toward HALF_HEIGHT minus the toast height. Once it
            // reaches or passes the toast's y, it snaps to it.
            if (header.y < _currentToast.y)
            {
                header.y += (Config.HALF_HEIGHT - _currentToast.height - header.y) / 10f;
            }
            else
            {
                header.y = _currentToast.y;
            }
        }
    }

    public void QueueToast(Toast toast)
    {
        if (_currentToast == null)
        {
            Show(toast, 0);
        }
        else if (!_currentToast.CheckEqual(toast))
        {
            // A toast equal to the current one or to any queued one is dropped.
            bool shouldAdd = true;

            for (int i = 0; i < _futureToasts.Count; i++)
            {
                if (_futureToasts[i].CheckEqual(toast))
                {
                    shouldAdd = false;
                    break;
                }
            }

            if (shouldAdd)
            {
                _futureToasts.Add(toast);
                _futureToasts.Sort((Toast toastA, Toast toastB) => {
                    // Sorts by descending priority, so the highest priority sits at the front for
                    // CloseCurrentToast. List.Sort is unstable, so equal priorities have no fixed
                    // order.
                    return toastB.priority - toastA.priority;
                });
            }
        }
    }

    private void Show(Toast toast, float delay)
    {
        if (_isFirstRun)
        {
            _isFirstRun = false;
            // The very first toast waits one extra second. Its timer includes the delay, so a 3 s
            // toast stays up 4 s from this call.
            delay += 1;
        }

        _currentToast = toast;
        AddChild(toast);
        toast.Show(delay);
        _timeUntilRemove = toast.duration + delay;
    }

    public void CloseCurrentToast()
    {
        if (_currentToast == null) return;

        _currentToast.Close();
        _currentToast = null;

        // Queued toasts that are no longer valid are skipped until a valid one is shown or the
        // queue is empty.
        while (_futureToasts.Count > 0)
        {
            Toast toast = _futureToasts.Shift();
            if (toast.IsValid())
            {
                Show(toast, 0.2f);
                break;
            }
        }
    }

    public bool IsShowing()
    {
        return _currentToast != null;
    }

    public void ClearAllToasts()
    {
        _futureToasts.Clear();
        CloseCurrentToast();
    }

    

    
}
