/*
 * A Xamarin.Forms view that holds a file path as a bindable string and offers a Stop call, which
 * it forwards to whatever delegate has been attached to StopAction.
 */
using System;
using Xamarin.Forms;

namespace ZenleTia.Mobile.Controls
{
    public class VideoView : View
    {
        public VideoView()
        {
        }

        /// <summary>
        /// The default is an empty string, and two-way mode lets values the view sets flow back to
        /// the bound source.
        /// </summary>
        public static readonly BindableProperty FileSourceProperty =
            BindableProperty.Create("FileSource",
                                    typeof(string),
                                    typeof(VideoView),
                                    string.Empty,
                                    BindingMode.TwoWay,
                                    propertyChanged: OnFileSourceChanged);

        public string FileSource
        {
            get { return (string)GetValue(FileSourceProperty); }
            set { SetValue(FileSourceProperty, value); }
        }

        static void OnFileSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (VideoView)bindable;
            view.FileSource = (string)newValue;
        }

        /// <summary>
        /// Stop does nothing while this is null.
        /// </summary>
        public Action StopAction;
        public void Stop()
        {
            if (StopAction != null)
            {
                StopAction();
            }
        }
    }
}
