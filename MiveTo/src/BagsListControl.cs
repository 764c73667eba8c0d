using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MiveTo
{
    public partial class BagsListControl : UserControl, IScreen
    {
        BindingListView<BELVERIXBagData> list;

        public BagsListControl()
        {
            InitializeComponent();

            // The first argument must equal ts.MappingName below, because the grid applies a table
            // style only when its MappingName matches the source's list name.
            list = new BindingListView<BELVERIXBagData>("BagsList", ScannerService.Current.Bags, null);
            // Added before the grid binds, so it runs before the grid's own handler.
            list.ListChanged += list_ListChanged;
            bagsGrid.DataSource = list;
            // The device's grid only shows the bags; Mono's would edit cells and add rows.
            bagsGrid.ReadOnly = true;
            DataGridTableStyle ts = new DataGridTableStyle();
            ts.MappingName = "BagsList";    // datasource name
            DataGridColumnStyle col4 = new DataGridTextBoxColumn();
            col4.MappingName = "Location";
            col4.HeaderText = "Location";
            col4.NullText = "";
            col4.Width = 100;
            ts.GridColumnStyles.Add(col4);
            DataGridColumnStyle col0 = new DataGridTextBoxColumn();
            col0.MappingName = "TagNr";
            col0.HeaderText = "TagNr";
            col0.Width = 90;
            ts.GridColumnStyles.Add(col0);
            DataGridColumnStyle col1 = new DataGridTextBoxColumn();
            col1.MappingName = "State";
            col1.HeaderText = "State";
            col1.Width = 70;
            ts.GridColumnStyles.Add(col1);
            DataGridColumnStyle col2 = new DataGridTextBoxColumn();
            col2.MappingName = "Destination";
            col2.HeaderText = "Dest";
            col2.Width = 60;
            ts.GridColumnStyles.Add(col2);
            DataGridColumnStyle col3 = new DataGridTextBoxColumn();
            col3.MappingName = "LastOnward";
            col3.HeaderText = "Onwrd";
            col3.NullText = "";
            col3.Width = 60;
            ts.GridColumnStyles.Add(col3);
            bagsGrid.TableStyles.Add(ts);
        }

        #region Event Handlers

        private void searchBox_TextChanged(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.searchBox.Text))
            {
                list.FilterPredicate = null;
            }
            else
            {
                // searchBox.Text is read each time the predicate runs, not when it is set. After
                // disposal the predicate returns false without touching the text box.
                list.FilterPredicate = (item) => (IsDisposed) ? false : item.TagNr.Contains(searchBox.Text);
            }
            // Mono's grid takes the focus when its list is reset; the device's does not.
            searchBox.Focus();
        }

        private void list_ListChanged(object sender, ListChangedEventArgs e)
        {
            // When a list without rows gets some, Mono's grid moves to the first row before it
            // counts the rows; bound again, it counts them first. The device's grid does not need it.
            if (bagsGrid.DataSource != null && list.Count > 0 && bagsGrid.BindingContext[list].Position < 0)
            {
                bagsGrid.DataSource = null;
                bagsGrid.DataSource = list;
            }
        }

        private void clrButton_Click(object sender, EventArgs e)
        {
            searchBox.Text = "";
            list.FilterPredicate = null;
        }

        #endregion

        #region IScreen Members

        public void OnLoad()
        {
        }

        public void OnUnload()
        {
            // searchBox is cleared while list is still set, because clearing the text raises
            // TextChanged, which writes to list.
            bagsGrid.DataSource = null;
            searchBox.Text = "";
            list.FilterPredicate = null;
            list = null;
        }

        #endregion
    }
}
