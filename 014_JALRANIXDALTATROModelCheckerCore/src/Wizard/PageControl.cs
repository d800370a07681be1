/*
 * Base view models for wizard pages. OptionPageVM slides a page sideways by animating its Margin
 * on a timer and raises TransitionComplete when the slide ends. It also lets subclasses report
 * that they are finished through OnCompletionEvent, which raises Continue with the next page id
 * and any arguments. PageDataEntry adds a NextPageId and a Continue command that runs CompletePage
 * only while the subclass's CanContinue is true. A host listens to Continue to change pages and to
 * TransitionComplete to learn when a swipe has finished.
 */
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    public abstract class OptionPageVM : Common.API.NotifyBase
    {
        public delegate void ContinueDelegate(OptionPageVM sender, string nextPageId, object continueArgs);
        public event ContinueDelegate Continue;

        private Thickness _margin = new Thickness(0);
        /// <summary>
        /// The current state of the Page's position
        /// </summary>
        public Thickness Margin
        {
            get => _margin;
            set
            {
                if (_margin == value)
                    return;
                _margin = value;
                OnPropertyChanged(nameof(Margin));
            }
        }

        /// <summary>
        /// The Page's total width
        /// </summary>
        public double FullWidth { get; set; }

        /// <summary>
        /// With a 35 ms tick, this 200 ms transition is split into about 5.7 steps.
        /// </summary>
        private TimeSpan _transitionTime = TimeSpan.FromMilliseconds(200);
        private double _marginStep = 1;
        private bool _swipingLeft = true;
        private bool _swipingOut = true;

        /// <summary>
        /// Animates the page's position.  Call to swipe out of the Window's bounds (and hide)
        /// </summary>
        /// <param name="swipeOut">Default is true; set to false to enter the Window's bounds (and show)</param>
        /// <param name="swipeLeft">Default is true; set to false to swipe out to the right, or in from the right</param>
        public void Swipe(bool swipeOut = true, bool swipeLeft = true)
        {
            // Sets the step size per tick. For a FullWidth of 800 the step is 800 / (200 / 35) =
            // 140, so a swipe out that starts from a Right of 0 takes six steps and stops on the
            // seventh tick.
            _marginStep = FullWidth / (_transitionTime.TotalMilliseconds/35);
            _swipingLeft = swipeLeft;
            _swipingOut = swipeOut;
            // Each call starts a new timer, and the direction and step are kept in fields that the
            // tick handler reads.
            Timer swipeTimer = new Timer(35);
            swipeTimer.Elapsed += tm_Elapsed;
            swipeTimer.Start();
        }

        private void tm_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!(sender is Timer time))
                return;

            if (_swipingOut)
            {
                // Swiping out ends once the trailing margin has reached the full width: Right when
                // moving left, Left when moving right. The handler detaches from its own timer and
                // stops it before raising TransitionComplete.
                if ((_swipingLeft? Margin.Right : Margin.Left) >= FullWidth)
                {
                    time.Elapsed -= tm_Elapsed;
                    time.Stop();

                    TransitionComplete?.Invoke(this);

                    return;
                }
                // The margin fields are changed in place because Thickness is a struct, so
                // assigning through the Margin property would change only a copy; PropertyChanged
                // is raised once at the end of the tick.
                if (_swipingLeft)
                {
                    _margin.Left -= _marginStep;
                    _margin.Right += _marginStep;
                }
                else
                {
                    _margin.Left += _marginStep;
                    _margin.Right -= _marginStep;
                }
            }
            else
            {
                // Swiping in ends when the leading margin is back to zero or below.
                if ((_swipingLeft ? Margin.Left : Margin.Right) <= 0)
                {
                    time.Elapsed -= tm_Elapsed;
                    time.Stop();
                    TransitionComplete?.Invoke(this);
                    return;
                }
                if (_swipingLeft)
                {
                    // A step larger than the remaining margin would overshoot, so both margins
                    // snap to zero, and the next tick sees zero and finishes.
                    if (_marginStep > _margin.Left)
                    {
                        _margin.Left = 0;
                        _margin.Right = 0;
                    }
                    else
                    {
                        _margin.Left -= _marginStep;
                        _margin.Right += _marginStep;
                    }
                }
                else
                {
                    if (_marginStep > _margin.Right)
                    {
                        _margin.Right = 0;
                        _margin.Left = 0;
                    }
                    else
                    {
                        _margin.Left += _marginStep;
                        _margin.Right -= _marginStep;
                    }
                }
            }

            OnPropertyChanged(nameof(Margin));
        }

        public delegate void TransitionCompleteDelegate(OptionPageVM sender);

        /// <summary>
        /// Raised when Page has completed swiping in/out (partially on or off the Window)
        /// </summary>
        public event TransitionCompleteDelegate TransitionComplete;

        /// <summary>
        /// A list of Filter objects kept for each page; the property cannot be replaced, but its
        /// contents can change.
        /// </summary>
        public List<Filter> AddedFilters { get; } = new List<Filter>();

        [Localizable(false)]
        public string PageId { get; set; }

        protected OptionPageVM()
        {
        }

        /// <summary>
        /// Subclasses call this from CompletePage; nothing is raised when no handler is attached.
        /// </summary>
        protected virtual void OnCompletionEvent(string nextPageId, object continueArgs)
        {
            Continue?.Invoke(this, nextPageId, continueArgs);
        }

        public abstract void CompletePage();
        public abstract void Reset();
    }

    public abstract class PageDataEntry : OptionPageVM
    {
        [Localizable(false)]
        public string NextPageId { get; set; }

        public abstract bool CanContinue { get; }

        /// <summary>
        /// Created on first read and reused after that.
        /// </summary>
        private System.Windows.Input.ICommand _cmdContinue;
        /// <summary>
        /// The Continue button of the page templates that have no code-behind.
        /// </summary>
        public System.Windows.Input.ICommand CmdContinue => _cmdContinue ??= new Common.Core.RelayCommand(p => CompletePage(), p => CanContinue);
    }
}
