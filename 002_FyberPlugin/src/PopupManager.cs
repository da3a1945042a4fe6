/*
 * Shows one popup at a time over a dimming blocker, queues the rest, and decides which currency
 * labels sit above or below the dim. ShowPopup either shows a popup at once or queues it.
 * CloseCurrentPopup closes the active popup and shows the next queued one after a 0.2 s delay;
 * when the queue is empty it hides the blocker and detaches labels instead. _currentPopup is the
 * state every method checks, and ActuallyShowPopup is the only place a popup becomes current. The
 * children start as blocker holder, then the labels when hasLabels is set, then the popup
 * container, so stacking is managed by moving children to the back or front.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupManager : FContainer
{
    /// <summary>
    /// Dims the screen inside _blockerHolder while a popup is shown; its release is forwarded to
    /// the current popup.
    /// </summary>
    private Blocker _blocker;
    private FContainer _blockerHolder;

    private CoinsLabel _coinsLabel;
    private BuxLabel _buxLabel;
    private SpaceCoinsLabel _spaceCoinsLabel;

    private FContainer _popupContainer;
    private Popup _currentPopup;

    /// <summary>
    /// When true, the three labels stay children for the manager's whole life and are only
    /// reordered; when false, they are added and removed for each popup.
    /// </summary>
    public bool hasLabels;

    /// <summary>
    /// Popups waiting their turn; index 0 is shown next.
    /// </summary>
    private List<Popup> _popupsToShow = new List<Popup>();

    public PopupManager(bool hasLabels)
    {
        this.hasLabels = hasLabels;

		// Added first so it starts behind the labels and the popup container.
		AddChild(_blockerHolder = new FContainer());

        // Bad coupling just to make life easier. If another manager is created then change this.
        _coinsLabel = new CoinsLabel();
        _buxLabel = new BuxLabel();
        _spaceCoinsLabel = new SpaceCoinsLabel();

        _coinsLabel.y = -Config.HALF_HEIGHT + Config.NAVBAR_HEIGHT + 3;
        _buxLabel.y = -Config.HALF_HEIGHT + Config.NAVBAR_HEIGHT - 6;
        _spaceCoinsLabel.SetPosition(Futile.screen.halfWidth - 5, -Config.HALF_HEIGHT + Config.NAVBAR_HEIGHT - 6);

        if(hasLabels)
        {
            AddChild(_coinsLabel);
            AddChild(_buxLabel);
            AddChild(_spaceCoinsLabel);
            // The space-coin label starts hidden and is made visible only by a popup that asks for
            // it.
            _spaceCoinsLabel.isVisible = false;
        }

        // For yes/no popups, errors/notifications etc.
        AddChild(_popupContainer = new FContainer());

        _blocker = new Blocker(_blockerHolder, 0.85f);
        _blocker.SignalRelease += HandleBlockerTap;
    }

    private void HandleBlockerTap(FButton button)
    {
        // Taps on the dimmed area with no popup open are ignored.
        if(_currentPopup != null)
        {
            _currentPopup.HandleBlockerTap();
        }
    }

    /// <summary>
    /// Closes the current popup.
    /// </summary>
    public void CloseCurrentPopup()
    {
        if(_currentPopup != null)
        {
            _currentPopup.Disable();
            _currentPopup.Close();
            
            _currentPopup = null;

            // The next queued popup is shown with a 0.2 s delay so it follows the closing one; the
            // blocker is never hidden between them.
            if(_popupsToShow.Count > 0)
            {
                ActuallyShowPopup(_popupsToShow.Shift(), 0.2f);
            }
            else
            {
                _blocker.Hide();

                // In labels mode the coin and bux labels stay attached and only the space-coin
                // label is detached; ActuallyShowPopup re-adds it when a popup needs it.
                if(!hasLabels)
                {
                    _coinsLabel.RemoveFromContainer();
                    _buxLabel.RemoveFromContainer();
                }
                _spaceCoinsLabel.RemoveFromContainer();
            }

            FXPlayer.PanelSlideClosed();
        }
    }

    public void CloseThenShowPopup(Popup popup)
    {
        // Queueing at the front before closing matters: CloseCurrentPopup then takes this popup
        // ahead of any popups already waiting. With no popup open, it is shown at once.
        if(_currentPopup != null)
        {
            ShowPopup(popup, true);
            CloseCurrentPopup();
        }
        else
        {
            ShowPopup(popup, false);
        }
    }

    public void ShowPopup(Popup popup)
    {
        ShowPopup(popup, false);
    }
    public void ShowPopup(Popup popup, bool shouldQueueAfterCurrentPopup)
    {
        // The popup gets its manager before it is either shown or queued.
        popup.manager = this;

        if(_currentPopup == null)
        {
            ActuallyShowPopup(popup);
        }
        else if(shouldQueueAfterCurrentPopup)
        {
            // Front of the queue, so it comes right after the current popup and ahead of earlier
            // queued ones.
            _popupsToShow.Insert(0, popup);
        }
        else
        {
            _popupsToShow.Add(popup);
        }
    }

    private void ActuallyShowPopup(Popup popup, float delay = 0f)
    {
        _blocker.Show();

        _popupContainer.AddChild(popup);
        _currentPopup = popup;
        _currentPopup.Show(delay);

        FXPlayer.PopupOpen();
        
        bool shouldShowCoins = popup.needsCoinsLabel;
        bool shouldShowBux = popup.needsBuxLabel;
        bool shouldShowSpaceCoins = popup.needsSpaceCoinsLabel;

        // Coins and bux are shown as a pair: a popup that needs only coins, or only bux, gets both
        // labels.
        bool shouldShowCoinsAndBux = shouldShowCoins || shouldShowBux;
        shouldShowCoins = shouldShowCoinsAndBux;
        shouldShowBux = shouldShowCoinsAndBux;

        if(hasLabels)
        {
            // Moving the blocker holder to the back leaves the labels above the dim. In the last
            // branch the labels are moved behind the blocker instead, so they are dimmed with the
            // screen.
            if(shouldShowCoins)
            {
                AddChildAtBack(_blockerHolder);

                if(shouldShowBux == false)
                {
                    AddChildAtBack(_buxLabel);
                }
            }
            else if(shouldShowBux)
            {
                AddChildAtBack(_blockerHolder);
                AddChildAtBack(_coinsLabel);
            }
            else
            {
                AddChildAtBack(_coinsLabel);
                AddChildAtBack(_buxLabel);
            }

            if(shouldShowSpaceCoins == true)
            {
                // AddChild moves the label to the end of the children, which puts it above the
                // popup container.
                this.AddChild(_spaceCoinsLabel); //coinslabel is added @ back, this is added on top
                _spaceCoinsLabel.isVisible = shouldShowSpaceCoins;
            }
            else
            {
                _spaceCoinsLabel.isVisible = false;
            }
        }
        else
        {
            if(shouldShowCoins == true)
            {
                AddChildAtBack(_coinsLabel);
            }
            else
            {
                _coinsLabel.RemoveFromContainer();
            }

            if(shouldShowBux == true)
            {
                AddChildAtBack(_buxLabel);
            }
            else
            {
                _buxLabel.RemoveFromContainer();
            }

            if(shouldShowSpaceCoins == true)
            {
                AddChildAtBack(_spaceCoinsLabel);
            }
            else
            {
                _spaceCoinsLabel.RemoveFromContainer();
            }

            // Moving the blocker holder last puts it behind whichever labels were just added, so
            // they sit above the dim.
            AddChildAtBack(_blockerHolder);
            _buxLabel.DoInstantUpdate();
            _coinsLabel.DoInstantUpdate();
            _spaceCoinsLabel.DoInstantUpdate();
        }
    }

    /// <summary>
    /// Determines whether a popup is currently being shown.
    /// </summary>
    /// <returns><c>true</c> if this instance is showing; otherwise, <c>false</c>.</returns>
    public bool IsShowing()
    {
        // A false result also means the queue is empty, since popups are queued only while one is
        // current and closing one shows the next at once.
        return (_currentPopup != null);
    }

    public Popup currentPopup{
        get{
            return _currentPopup;
        }
    }

    public CoinsLabel coinsLabel{
        get{
            return _coinsLabel;
        }
    }

    public BuxLabel buxLabel{
        get{
            return _buxLabel;
        }
    }

    public SpaceCoinsLabel spaceCoinsLabel{
        get{
            return _spaceCoinsLabel;
        }
    }
}
