using OPI;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace OBSPluginOutputOBPortal
{
    /// <summary>
    /// Logique d'interaction pour ExploreDMSUserControl.xaml
    /// </summary>
    public partial class ExploreDMSUserControl : UserControl
    {
        /// <summary>
        /// Set nowhere in this file.
        /// </summary>
        public string StoragePath = string.Empty;
        /// <summary>
        /// Stays true until the first expansion event has been handled, so that expansion skips the
        /// Update call.
        /// </summary>
        private bool _first = true;


        public ExploreDMSUserControl()
        {
            InitializeComponent();
            init();
        }

        #region "INIT"

        public void init()
        {
            Traduction();
            // Registered on the tree itself, so one handler catches Expanded as it bubbles up from
            // every item at any depth.
            this.treeViewExplore.AddHandler(
                TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.TreeViewItemExpanded));
        }

        #endregion

        #region "TREEVIEW"

        private void TreeViewItemExpanded(object sender, RoutedEventArgs e)
        {
            try
            {

                TreeViewItem sourceItem = e.OriginalSource as TreeViewItem;
                // Expanding an item also selects it, so the Update call below acts on the item
                // just expanded.
                sourceItem.IsSelected = true;

                if (sourceItem != null //paranoia 
                    && (sourceItem.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)) //done if initial generation not complete, else no
                {
                    //ok, we have something to handle: item generator is still working 
                    EventHandler itemsGenerated = null; //declare event first to make in closure available
                    // The handler removes itself once generation completes, so each expansion
                    // restores the cursor once.
                    itemsGenerated = (o/*object sender*/, args) =>
                    {
                        if ((o as ItemContainerGenerator).Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                        {
                            //if fired for any child, unregister to avoid handling later changes, e.g. from search result
                            (o as ItemContainerGenerator).StatusChanged -= itemsGenerated;

                            //BeginInvoke so that it is done when rendered (else are elements there, but not styles, sizes, positions etc--yet)
                            sourceItem.Dispatcher.BeginInvoke(
                                DispatcherPriority.DataBind, //slightly higher that completely finished rendering
                                (ThreadStart)delegate ()
                                {
                                    this.Cursor = Cursors.Arrow;
                                });
                        }
                        // else -- not done yet - other event will follow when ItemContainerGenerator.Status has changed again
                    };

                    //register for nested items generation completion
                    sourceItem.ItemContainerGenerator.StatusChanged += itemsGenerated;
                    // Shows a wait cursor while child containers are still being generated; the
                    // handler above sets it back to the arrow.
                    this.Cursor = Cursors.Wait;
                }

                // Marks the event handled so ancestor items do not process the same expansion.
                e.Handled = true; //do this for all

                // Assumes the selected item is a FolderViewModel; any other type throws and lands
                // in the catch below.
                if (_first == false)
                    ((FolderViewModel)treeViewExplore.SelectedItem).Update();
                _first = false;

            }
            catch (Exception m)
            {

                LogFileManager.Error("", GetType(), m);
            }


        }

        #endregion

        #region "TRADUCTION"

        private void Traduction()
        {
            this.labelTitle.Content = I18n._("Title.PortalTree");
        }

        #endregion


        #region "VALIDATION"

        private void saveDMSExplore_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                var path = string.Empty;
                var selectedItem = (TreeViewItemViewModel)treeViewExplore.SelectedItem;
                // Throws if nothing is selected or the selection is not a FolderViewModel; the
                // catch logs it and no message is sent.
                var id = ((FolderViewModel)selectedItem).FolderId;

                var parents = new System.Collections.Generic.List<string>();

                // Collects ancestor names from nearest to farthest, so the last entry is the root.
                while (selectedItem.Parent != null)
                {
                    parents.Add(((FolderViewModel)selectedItem.Parent).FolderName);
                    selectedItem = selectedItem.Parent;
                }

                // When the root itself is selected there are no ancestors, and the path stays
                // empty.
                if (parents.Count > 0)
                {
                    path = "";
                    // Starting at Count - 2 leaves the root's name out. For Root > B > C with C
                    // selected, parents is [B, Root] and the path is "B/C/".
                    for (int i = parents.Count - 2; i >= 0; i--)
                    {
                        path += parents[i] + "/";
                    }
                    path += ((FolderViewModel)treeViewExplore.SelectedItem).FolderName + "/";
                }

                var var = new Folder(id, path);
                // Listeners registered for the "SelectedRootFolder" notification receive the
                // folder id and path.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new GalaSoft.MvvmLight.Messaging.NotificationMessage<Folder>(var, "SelectedRootFolder"));


            }
            catch (Exception m)
            {

                LogFileManager.Error("", GetType(), m);
            }

        }
        #endregion

        private void treeViewExplore_Loaded(object sender, RoutedEventArgs e)
        {
            ((TreeViewItemViewModel)treeViewExplore.Items[0]).IsSelected = true;
        }
    }
}
