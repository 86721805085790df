/*
 * Adds an attached boolean that lets a click on an already selected ListView item unselect it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AlveDex
{
    public class ListViewBehaviour
    {
        public static readonly DependencyProperty AutoUnselectItemProperty = DependencyProperty.RegisterAttached(
            "AutoUnselect", typeof(bool), typeof(ListViewBehaviour), new UIPropertyMetadata(false, OnAutoUnselectItemChanged));

        public static bool GetAutoUnselectItem(ListView listBox)
        {
            return (bool)listBox.GetValue(AutoUnselectItemProperty);
        }

        public static void SetAutoUnselectItem(ListView listBox, bool value)
        {
            listBox.SetValue(AutoUnselectItemProperty, value);
        }

        /// <summary>
        /// On anything other than a ListView the value is ignored. True subscribes the mouse
        /// handler, and false or a non-bool value unsubscribes it. The callback runs only when the
        /// value changes, so setting true twice does not subscribe twice.
        /// </summary>
        private static void OnAutoUnselectItemChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var listView = source as ListView;
            if (listView == null)
                return;
            if (e.NewValue is bool == false || (bool)e.NewValue == false)
            {
                listView.PreviewMouseDown -= listView_PreviewMouseDown;
                return;
            }

            listView.PreviewMouseDown += listView_PreviewMouseDown;
        }

        private static void listView_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Climbs the visual tree from the clicked element to its ListViewItem. Clicks outside
            // any item find none and are left alone.
            var dep = (DependencyObject)e.OriginalSource;
            while ((dep != null) && !(dep is ListViewItem))
            {
                dep = VisualTreeHelper.GetParent(dep);
            }

            if (dep == null)
                return;

            var item = (ListViewItem)dep;
            // Marking a selected item's click as handled stops the ListView from selecting it
            // again, so the click deselects it. Clicks on unselected items pass through for normal
            // selection.
            if (item.IsSelected)
            {
                item.IsSelected = !item.IsSelected;
                e.Handled = true;
            }
        }
    }
}
