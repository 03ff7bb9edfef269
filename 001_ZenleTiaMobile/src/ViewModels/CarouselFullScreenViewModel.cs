/*
 * Holds the full-screen carousel's items and selection, and turns pan and pinch gestures on the
 * selected image into a zoom factor and x and y offsets. A running gesture computes offsets from
 * the baseline saved when the previous gesture completed. ReloadImage then applies the values as a
 * crop and re-sets the image source so the image redraws. Video items ignore gestures.
 */
using System.Collections.Generic;
using ReactiveUI;
using System.Collections.ObjectModel;
using FFImageLoading.Transformations;
using Xamarin.Forms;

namespace ZenleTia.Mobile.ViewModels
{
    public class CarouselFullScreenViewModel : ReactiveObject
    {
        #region properties
        double mX;
        double mY;
        /// <summary>
        /// Each point of finger travel moves the offset by -0.0015, so a 100-point drag to the
        /// right changes the x offset by -0.15. mRatioZoom damps each pinch step to 80%.
        /// </summary>
        double mRatioPan = -.0015f;
        double mRatioZoom = .8f;
        double _currentZoomFactor;
        double _currentXOffset;
        double _currentYOffset;
        #endregion
        public CarouselFullScreenViewModel(IEnumerable<RecentCellViewModel> recentViewModels, RecentCellViewModel selected)
        {
            Recent = new ObservableCollection<RecentCellViewModel>(recentViewModels);
            Selected = selected;
        }

        public ObservableCollection<RecentCellViewModel> Recent { get; protected set; }
        public RecentCellViewModel Selected { get; set; }
        public double CurrentZoomFactor
        {
            get { return _currentZoomFactor; }
            set { this.RaiseAndSetIfChanged(ref _currentZoomFactor, value); }
        }
        public double CurrentXOffset
        {
            get { return _currentXOffset; }
            set { this.RaiseAndSetIfChanged(ref _currentXOffset, value); }
        }
        public double CurrentYOffset
        {
            get { return _currentYOffset; }
            set { this.RaiseAndSetIfChanged(ref _currentYOffset, value); }
        }
        void ReloadImage()
        {
            if (Selected.IsVideo)
                return;
            var tempImageSource = Selected.FullImageSource;
            Selected.Transformations = new List<FFImageLoading.Work.ITransformation>()
            {
                new CropTransformation(CurrentZoomFactor, CurrentXOffset, CurrentYOffset, 1, 1)
            };
            // The source is cleared and then restored so the image reloads with the new crop, even
            // though the source itself is unchanged.
            Selected.FullImageSource = null;
            Selected.FullImageSource = tempImageSource;
        }

        public void PanImage(PanUpdatedEventArgs e)
        {
            if (Selected.IsVideo)
                return;
            if (e.StatusType == GestureStatus.Completed)
            {
                // Pan totals are measured from the start of each gesture, so the finished offsets
                // become the baseline that the next gesture adds to.
                mX = CurrentXOffset;
                mY = CurrentYOffset;
            }
            else if (e.StatusType == GestureStatus.Running)
            {
                CurrentXOffset = e.TotalX * mRatioPan + mX;
                CurrentYOffset = e.TotalY * mRatioPan + mY;
                ReloadImage();
            }
        }

        public void PinchImage(PinchGestureUpdatedEventArgs e)
        {
            if (Selected.IsVideo)
                return;
            if (e.Status == GestureStatus.Completed) {

                mX = CurrentXOffset;
                mY = CurrentYOffset;
            }
            else if (e.Status == GestureStatus.Running)
            {
                // Zoom grows by 80% of the scale change: at zoom 2 and scale 1.1 it becomes 2 +
                // 0.1 × 2 × 0.8 = 2.16. Zoom starts at 0, so the first running pinch only lifts it
                // to the floor of 1.
                CurrentZoomFactor += (e.Scale - 1) * CurrentZoomFactor * mRatioZoom;
                CurrentZoomFactor = System.Math.Max(1, CurrentZoomFactor);
                // During a pinch the offsets follow the pinch origin instead of finger travel,
                // with the same pan ratio and baseline.
                CurrentXOffset = (e.ScaleOrigin.X) * mRatioPan + mX;
                CurrentYOffset = (e.ScaleOrigin.Y) * mRatioPan + mY;
                ReloadImage();
            }
        }
    }
}
