/*
 * Keeps the observable list of panel items shown by the list editor. Add, insert, swap, replace
 * and delete each return the index that should be selected afterwards, and replace and delete
 * return -1 for an invalid index. With EnforceUniqueness, an item's display name is first made
 * unique by appending " (n)", and that name is written into its panel's data as well. Name
 * comparisons ignore surrounding spaces and letter case.
 */
using System.Collections.ObjectModel;
using PrintStation.Controls.ListEditor.Data;

namespace PrintStation.Controls.ListEditor.DataLayer
{
    public class ListEditorPanelListCollection : ObservableCollection<ListEditorPanelListItem>
    {
        #region Public Enums

        public enum Distinction
        {
            EnforceUniqueness,
            AllowDuplicates,
        }
        #endregion Public Enums

        #region Public Properties

        /// <summary>
        /// Set only by AddItem, from the panel of the item just appended; inserting at a valid
        /// index leaves it unchanged.
        /// </summary>
        public string ControlName { get; private set; }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Renames the list item, then round-trips the panel's data so that the panel carries the
        /// same unique name.
        /// </summary>
        private void SetDestinctName(ListEditorPanelListItem item)
        {
            string distinctName = GenerateDistinctName(item.NameToDisplay);
            item.NameToDisplay = distinctName;
            IPanelData data = item.Panel.GetPanelData();
            data.NameToDisplay = distinctName;
            item.Panel.LoadPanelData(data);
        }
        #endregion Private Methods

        #region Public Methods

        public int AddItem(ListEditorPanelListItem item, Distinction isDistinct)
        {
            if (isDistinct == Distinction.EnforceUniqueness)
            {
                SetDestinctName(item);
            }
            this.Add(item);
            ControlName = item.Panel.ControlName;
            return this.Count - 1;
        }

        public int InsertItemAfter(int index, ListEditorPanelListItem item, Distinction isDistinct)
        {
            // Shifts a valid index one place forward: after 2 the item goes to 3. An index of -1
            // is left as it is, and InsertItemAt then appends. An index after the last item
            // becomes Count, which also appends.
            index = (index > -1) ? index + 1 : index;
            return InsertItemAt(index, item, isDistinct);
        }

        public int InsertItemAt(int index, ListEditorPanelListItem item, Distinction isDistinct)
        {
            int result = index;
            // Uniqueness is applied here, before the index is checked. That is why the append
            // fallback passes AllowDuplicates, so the name is not renamed a second time.
            if (isDistinct == Distinction.EnforceUniqueness && item != null)
            {
                SetDestinctName(item);
            }
            if (index > -1 && index < this.Count)
            {
                this.Insert(index, item);
            }
            else
            {
                // Negative or out-of-range indexes append instead, and the returned index becomes
                // the new last position.
                result = AddItem(item, Distinction.AllowDuplicates);
            }
            return result;
        }

        public int Swap(int indexA, int indexB)
        {
            if (indexA > -1 && indexA < this.Count && indexB > -1 && indexB < this.Count)
            {
                ListEditorPanelListItem temp = this[indexA];
                this[indexA] = this[indexB];
                this[indexB] = temp;
                // Returns indexB so the selection follows the moved item. Invalid indexes leave
                // the list unchanged and return indexA.
                return indexB;
            }
            return indexA;
        }

        public int ReplaceAt(int index, ListEditorPanelListItem item)
        {
            if (index < 0 || index >= this.Count || item == null)
            {
                return -1;
            }
            this.RemoveAt(index);
            // After the removal, an index that was the last one equals Count, so InsertItemAt
            // appends and still returns the same position.
            return InsertItemAt(index, item, Distinction.AllowDuplicates);
        }

        public int DeleteAt(int index)
        {
            if (index < 0 || index >= this.Count)
            {
                return -1;
            }
            this.RemoveAt(index);
            // Picks the neighbour to select. With 3 items, deleting index 2 returns 1. Deleting
            // the only item returns -1.
            return (index >= this.Count) ? index - 1 : index;
        }

        /// <summary>
        /// Returns a distinct name.
        /// </summary>
        public string GenerateDistinctName(string originalName)
        {
            string distinctName = originalName;
            int counter = 1;
            // An allowance of 0 treats any existing match as taken. With "Label" and "Label (1)"
            // present, this returns "Label (2)". The item being renamed is not yet in the list
            // when this is called from add or insert.
            while (!IsUniqueName(distinctName,0))
            {
                distinctName = string.Format("{0} ({1})", originalName, counter);
                counter++;
            }
            return distinctName;
        }


        /// <summary>
        /// Returns a boolean value indicating if the name specified is
        /// unique within the values of this collection.
        /// </summary>
        /// <param name="name">The name to check.</param>
        public bool IsUniqueName(string name,int allowedInstances)
        {
            bool result = true;
            int instanceCount = 0;
            foreach (ListEditorPanelListItem item in this)
            {
                if (item.NameToDisplay.Trim().ToLower() == name.Trim().ToLower())
                {
                    instanceCount++;
                    // The allowance lets a name already appear that many times. For example, 1
                    // accepts the one entry that is the item being checked.
                    if (instanceCount > allowedInstances)
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }
        #endregion Public Methods
    }
}
