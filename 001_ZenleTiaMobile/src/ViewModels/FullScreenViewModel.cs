/*
 * Turns pan and pinch gestures on a selected image into crop parameters for a zoomable full-screen
 * view. While a gesture runs, each update changes the zoom factor and X/Y offsets, rebuilds the
 * crop transformation and resets the image source so it is shown again. When a gesture completes,
 * the offsets are stored in mX and mY as the base for the next gesture. All three methods return
 * at once for video items.
 */
using System;
using ReactiveUI;
using ZenleTia.Mobile;
using Plugin.Settings;
using Xamarin.Forms;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Humanizer;
using Acr.UserDialogs;
using System.Linq;
using ZenleTia.Mobile.Controls;
using ZenleTia.Mobile.Pages;
using System.Reactive.Subjects;
using FFImageLoading.Transformations;
using FFImageLoading.Work;

namespace ZenleTia.Mobile.ViewModels
{
	public class FullScreenViewModel : ReactiveObject
	{
        /// <summary>
        /// These hold the offsets reached at the end of the last gesture. Running updates add the
        /// new movement to them instead of to the live offsets.
        /// </summary>
        double mX;
        double mY;
	    /// <summary>
	    /// Converts gesture distance into crop offset, with the sign reversed. For example, a
	    /// TotalX of 200 adds -0.3 to mX.
	    /// </summary>
	    double mRatioPan = -0.0015f;
        /// <summary>
        /// Damps pinch zoom. For example, a Scale of 1.1 at a zoom of 2 gives 2 + (0.1 × 2 × 0.8) =
        /// 2.16.
        /// </summary>
        double mRatioZoom = 0.8f;

        public FullScreenViewModel(RecentCellViewModel selected)
        {
            Selected = selected;
        }

        RecentCellViewModel _selected;

        public RecentCellViewModel Selected
        {
            get { return _selected; }
            set { this.RaiseAndSetIfChanged(ref _selected, value); }
        }

        double _currentZoomFactor;

        public double CurrentZoomFactor
        {
            get { return _currentZoomFactor; }
            set { this.RaiseAndSetIfChanged(ref _currentZoomFactor, value); }
        }

        double _currentXOffset;

        public double CurrentXOffset
        {
            get { return _currentXOffset; }
            set { this.RaiseAndSetIfChanged(ref _currentXOffset, value); }
        }

        double _currentYOffset;

        public double CurrentYOffset
        {
            get { return _currentYOffset; }
            set { this.RaiseAndSetIfChanged(ref _currentYOffset, value); }
        }

        List<ITransformation> _transformations;

        public List<ITransformation> Transformations
        {
            get { return _transformations; }
            set { this.RaiseAndSetIfChanged(ref _transformations, value); }
        }

        void ReloadImage()
        {
            if (Selected.IsVideo)
            {
                return;
            }

            var imageSource = Selected.FullImageSource;

            // The crop always uses the current zoom and offsets with a 1.0 by 1.0 ratio.
            Transformations = new List<ITransformation>()
            {
                new CropTransformation(CurrentZoomFactor, CurrentXOffset, CurrentYOffset, 1.0, 1.0),
            };

            // The same source is restored after null, so the property goes through a change
            // instead of being set to its current value.
            Selected.FullImageSource = null;
            Selected.FullImageSource = imageSource;
        }

        public void PanImage(PanUpdatedEventArgs e)
        {
            if (Selected.IsVideo)
            {
                return;
            }

            // Only Completed and Running are handled. Started and Canceled updates leave the
            // offsets and the stored base unchanged.
            if (e.StatusType == GestureStatus.Completed)
            {
                mX = CurrentXOffset;
                mY = CurrentYOffset;
            }
            else if (e.StatusType == GestureStatus.Running)
            {
                CurrentXOffset = (e.TotalX * mRatioPan) + mX;
                CurrentYOffset = (e.TotalY * mRatioPan) + mY;

                ReloadImage();
            }
        }

        public void PinchImage(PinchGestureUpdatedEventArgs e)
        {
            if (Selected.IsVideo)
            {
                return;
            }

            if (e.Status == GestureStatus.Completed)
            {
                mX = CurrentXOffset;
                mY = CurrentYOffset;
            }
            else if (e.Status == GestureStatus.Running)
            {
                // The zoom factor starts at its default of 0, so the first running pinch leaves it
                // at 0 and the clamp raises it to 1. Afterwards it never drops below 1.
                CurrentZoomFactor += ((e.Scale - 1) * CurrentZoomFactor) * mRatioZoom;
                CurrentZoomFactor = Math.Max(1, CurrentZoomFactor);

                // Pinch offsets follow ScaleOrigin, scaled by the same pan ratio, from the stored
                // base. Only the offsets are saved on completion because the zoom accumulates on
                // its own.
                CurrentXOffset = (e.ScaleOrigin.X * mRatioPan) + mX;
                CurrentYOffset = (e.ScaleOrigin.Y * mRatioPan) + mY;

                ReloadImage();
            }
        }
    }
}
