// Stands in for the DLToolkit.Forms.Controls.FlowListView package, which no registry here serves:
// a ListView that lays FlowItemsSource out in rows of three and follows its changes. Each row is
// one item of the ListView, so ItemAppearing reports a row (an IEnumerable of the row's items);
// a tap on an item (FlowPerformTap) sets FlowLastTappedItem.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    public class FlowListView : ListView
    {
        const int ColumnCount = 3;

        public static readonly BindableProperty FlowItemsSourceProperty =
            BindableProperty.Create(nameof(FlowItemsSource), typeof(IList), typeof(FlowListView), null, propertyChanged: OnFlowItemsSourceChanged);

        public static readonly BindableProperty FlowLastTappedItemProperty =
            BindableProperty.Create(nameof(FlowLastTappedItem), typeof(object), typeof(FlowListView), null, BindingMode.TwoWay);

        readonly ObservableCollection<ObservableCollection<object>> _rows = new ObservableCollection<ObservableCollection<object>>();

        public FlowListView()
        {
            IsPullToRefreshEnabled = true;
            ItemsSource = _rows;
        }

        public IList FlowItemsSource
        {
            get { return (IList)GetValue(FlowItemsSourceProperty); }
            set { SetValue(FlowItemsSourceProperty, value); }
        }

        public object FlowLastTappedItem
        {
            get { return GetValue(FlowLastTappedItemProperty); }
            set { SetValue(FlowLastTappedItemProperty, value); }
        }

        public void FlowPerformTap(object item)
        {
            FlowLastTappedItem = item;
        }

        static void OnFlowItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (FlowListView)bindable;
            if (oldValue is INotifyCollectionChanged oldItems)
                oldItems.CollectionChanged -= view.OnItemsChanged;
            if (newValue is INotifyCollectionChanged newItems)
                newItems.CollectionChanged += view.OnItemsChanged;
            view.LayOut();
        }

        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            LayOut();
        }

        void LayOut()
        {
            var items = FlowItemsSource?.Cast<object>().ToList() ?? new System.Collections.Generic.List<object>();
            _rows.Clear();
            for (var i = 0; i < items.Count; i += ColumnCount)
                _rows.Add(new ObservableCollection<object>(items.Skip(i).Take(ColumnCount)));
        }
    }
}
