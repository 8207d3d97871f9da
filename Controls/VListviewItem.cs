/*
 * Implements a vertically scrolling list whose entries are child controls stacked inside an inner
 * panel. The panel's height is kept equal to the sum of its entries' heights, and scrolling moves
 * the panel to a negative Y offset read from a scroll bar on the right. Each entry stores its own
 * Index, and inserting or removing shifts the Index and Y position of the later entries; most
 * lookups go through that Index rather than through the panel's child order. Clicks on an entry
 * are passed to the list, which handles plain, Ctrl-toggle and Shift-range selection around an
 * anchor index, while arrow keys move or stretch that selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Telvitor.Resources;

namespace Telvitor.Controls
{
    public class VListviewItem : Control
    {
        private bool selected;

        /// <summary>
        /// Position in the list's order, maintained by the list; a removed entry is left at -1.
        /// </summary>
        public int Index
        {
            get;
            internal set;
        }

        public bool DrawSelection
        {
            get;
            set;
        }

        public bool DrawSeperator
        {
            get;
            set;
        }

        public bool IsHot
        {
            get;
            private set;
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                // Selecting scrolls the entry into view through the owning list; deselecting does
                // not move the view.
                selected = value;
                if (Owner != null)
                {
                    if (value) Owner.EnsureVisisble(this);
                }
                Invalidate();
            }
        }

        public bool IsLast
        {
            // Requires the parent to be exactly the container type, not a subclass; e.g. with 3
            // entries only the one with Index 2 is last and gets no separator.
            get { return Parent != null && Parent.GetType().Equals(typeof(VListview.VListviewItemContainer)) && Index == ((VListview.VListviewItemContainer)Parent).Count - 1; }
        }
        public bool IsFirst
        {
            get
            {
                if (Parent == null) return false;
                // Unlike IsLast, any parent counts here.
                return Index == 0;
            }
        }

        protected VListview Owner
        {
            get
            {
                // Owner is found only when the item sits directly in a VListviewItemContainer
                // whose parent is a VListview or a subclass of it. With no such parent the item
                // draws and tracks hover, but clicks and selection scrolling do nothing.
                if (Parent != null && Parent.GetType().Equals(typeof(VListview.VListviewItemContainer)) && Parent.Parent is VListview)
                {
                    return (VListview)Parent.Parent;
                }
                return null;
            }
        }
        public VListviewItem()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Height = 100;
            DrawSelection = true;
            DrawSeperator = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (DrawSelection)
            {
                if (Selected)
                {
                    if (IsHot)
                    {
                        // Selection images are inset 2 pixels and end one pixel higher when a
                        // separator is drawn, so they never cover the line at Height - 1: a
                        // 100-pixel entry with a separator gets an image starting at y 2 with
                        // height 95.
                        e.Graphics.DrawImage(TelvitorResources.Item_Selected_Hover, new Rectangle(2, 2, Width - 4, Height - 4 - ((DrawSeperator) ? 1 : 0)));
                    }
                    else
                    {
                        e.Graphics.DrawImage(TelvitorResources.Item_Selected, new Rectangle(2, 2, Width - 4, Height - 4 - ((DrawSeperator) ? 1 : 0)));
                    }
                }
                else if (IsHot)
                {
                    e.Graphics.DrawImage(TelvitorResources.Item_Hover, new Rectangle(2, 2, Width - 4, Height - 4 - ((DrawSeperator) ? 1 : 0)));
                }
            }
            // The separator is the bottom pixel row, skipped for the last entry so the list ends
            // without a trailing line.
            if(DrawSeperator && !IsLast) using (Pen pen = new Pen(Color.FromArgb(180, 180, 180))) e.Graphics.DrawLine(pen, new Point(0, Height - 1), new Point(Width - 1, Height - 1));
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Owner != null)
            {
                // The list decides selection using the modifier keys it tracks; the entry does not
                // change its own Selected on click.
                Owner.HandleClick(this);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.IsHot = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.IsHot = false;
            Invalidate();
        }
        public void EnsureVisible()
        {
            if (Owner != null)
            {
                Owner.EnsureVisisble(this);
            }
        }
    }
    public class VListview : Control
    {
        /// <summary>
        /// Holds the entries as child controls; its Height is the total entry height and therefore
        /// the scroll extent.
        /// </summary>
        public class VListviewItemContainer : Panel
        {
            private VListview owner;
            public VListviewItemContainer(VListview owner)
            {
                this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
                this.owner = owner;
                this.BackColor = Color.FromKnownColor(KnownColor.Control);
                this.Invalidate();
                this.Update();
            }

            public int Count
            {
                get
                {
                    // Counts every child control, so only VListviewItem entries may be added; the
                    // indexer casts each child.
                    return Controls.Count;
                }
            }
            public VListviewItem this[int index]
            {
                get
                {
                    // Looks up by stored Index, not by child position: an entry inserted in the
                    // middle is appended to Controls, so child order and list order differ.
                    // Returns null when no entry has that Index.
                    for (int i = 0; i < Count; i++)
                    {
                        VListviewItem item = (VListviewItem)Controls[i];
                        if (item.Index == index) return item;
                    }
                    return null;
                }
            }
            public void Insert(int index, VListviewItem item)
            {
                // Out-of-range positions are clamped: -3 becomes 0 and Count + 5 becomes Count,
                // which appends.
                if (index > Count) index = Count;
                if (index < 0) index = 0;
                this.Height += item.Height;
                // InsertItem runs before the entry joins Controls, so Index lookups during the
                // shift don't find it and its own height isn't counted above its position. Height
                // was grown first so the scroll check sees the new total.
                owner.InsertItem(index, item);
                this.Controls.Add(item);
                // With EnsureLastVisible on, every inserted entry is scrolled into view, not only
                // one added at the end.
                if (owner.EnsureLastVisible) owner.EnsureVisisble(item);
                owner.Invalidate();
                owner.Update();
                // Every entry is repainted because the one that used to be last may now need a
                // separator.
                owner.repaintItems();
            }
            public void Add(VListviewItem item)
            {
                Insert(Count, item);
            }
            public void AddRange(VListviewItem[] items)
            {
                foreach (VListviewItem item in items) Add(item);
            }
            public void Clear()
            {
                // Only the scroll bar is disabled by the owner here.
                this.Height = 0;
                owner.Clear();
                this.Controls.Clear();
                owner.Invalidate();
                owner.Update();
            }
            public bool Contains(VListviewItem item)
            {
                return Controls.Contains(item);
            }

            public int IndexOf(VListviewItem item)
            {
                // Returns the entry's stored Index, not its position among the child controls, and
                // -1 when the entry is not a child.
                for (int i = 0; i < Count; i++)
                {
                    if (Controls[i] == item)
                    {
                        return item.Index;
                    }
                }
                return -1;
            }

            public void Remove(VListviewItem item)
            {
                // Entries not in this container are ignored.
                if (!Contains(item)) return;
                this.Height -= item.Height;
                // RemoveItem runs while the entry is still a child and after Height has shrunk, so
                // the scroll check sees the new total.
                owner.RemoveItem(item);
                this.Controls.Remove(item);
                owner.Invalidate();
                owner.Update();
                owner.repaintItems();
            }
            public void Remove(VListviewItem[] items)
            {
                foreach(VListviewItem item in items) Remove(item);
            }

            public void RemoveAt(int index)
            {
                // Removes the entry whose stored Index matches; nothing happens when none does.
                for (int i = 0; i < Count; i++)
                {
                    VListviewItem item = (VListviewItem)Controls[i];
                    if (item.Index == index)
                    {
                        Remove(item);
                        return;
                    }
                }
            }
            public IEnumerator<VListviewItem> GetEnumerator()
            {
                // Yields entries in Index order through the indexer, which lets foreach over Items
                // walk the list top to bottom; each step is a linear search.
                for(int i = 0; i < Count; i++) yield return this[i];
            }
        }
        /// <summary>
        /// Copied onto the scroll bar only in checkScrollbar, so a change takes effect at the next
        /// insert, remove or resize; it is also the step for wheel notches and Page keys.
        /// </summary>
        public int LargeChange
        {
            get;
            set;
        }
        public int SmallChange
        {
            get;
            set;
        }
        public bool Selectable
        {
            get;
            set;
        }
        public bool MultiSelect
        {
            get;
            set;
        }
        public bool EnsureLastVisible
        {
            get;
            set;
        }
        /// <summary>
        /// Raised from OnPaint only while there are no entries, so the host can draw on the empty
        /// list.
        /// </summary>
        public event PaintEventHandler PaintNoItems;
        public VListview.VListviewItemContainer Items
        {
            get { return itemContainer; }
        }

        /// <summary>
        /// Builds a new list on each read, in Index order.
        /// </summary>
        public List<VListviewItem> SelectedItems
        {
            get 
            {
                List<VListviewItem> items= new List<VListviewItem>();
                foreach (VListviewItem item in Items)
                {
                    if (item.Selected)
                    {
                        items.Add(item);
                    }
                }
                return items;
            }
        }
        private VListviewItemContainer itemContainer;
        private VScrollBar scrollBar = new VScrollBar();
        /// <summary>
        /// Anchor for Shift selection, the entry a range is measured from; -1 until a selection
        /// sets it.
        /// </summary>
        private int firstSelectedIndex = -1;
        public VListview()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Selectable = true;
            MultiSelect = true;
            EnsureLastVisible = true;
            this.BackColor = Color.FromKnownColor(KnownColor.Control);
            // Sizes set here come from the control's size at construction and are recomputed in
            // OnResize; the scroll bar's column is reserved even while it is disabled.
            itemContainer = new VListviewItemContainer(this);
            scrollBar.Enabled = false;
            scrollBar.Location = new Point(this.Width - scrollBar.Width, 0);
            scrollBar.Height = Height;
            scrollBar.Scroll += new ScrollEventHandler(scrollBar_Scroll);
            LargeChange = 100;
            SmallChange = 10;
            itemContainer.Location = Point.Empty;
            itemContainer.Size = new Size(Width - scrollBar.Width, 0);
            Controls.Add(scrollBar);
            Controls.Add(itemContainer);
        }
        
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (Items.Count == 0 && PaintNoItems != null)
            {
                PaintNoItems(this, pevent);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Entries are widened to the space left of the scroll bar, and the scroll check reruns
            // because the visible height changed.
            scrollBar.Location = new Point(Width - scrollBar.Width, 0);
            scrollBar.Height = Height;
            itemContainer.Width = Width - scrollBar.Width;
            foreach (VListviewItem item in Items)
            {
                item.Width = Width - scrollBar.Width;
            }
            checkScrollbar();
        }

        private void InsertItem(int index, VListviewItem item)
        {
            // Y is the summed height of entries 0 to index - 1; e.g. with two 100-pixel entries,
            // inserting a 50-pixel entry at 1 puts it at y 100 and moves the old entry 1 to y 150
            // with Index 2.
            item.Location = new Point(0, getHeightUntill(index));
            item.Width = Width - scrollBar.Width;
            item.Index = index;
            repositionItemsAfterInsert(item.Height, index);
            checkScrollbar();
        }
        protected void repaintItems()
        {
            foreach (VListviewItem item in Items)
            {
                if (item == null)
                {
                    Console.WriteLine("hi");
                }
                item.Invalidate();
                item.Update();
            }
        }
        private int getHeightUntill(int index)
        {
            int height = 0;
            for(int i = 0; i < index; i++)
            {
                // Each Items[i] is a linear search by Index.
                height += Items[i].Height;
            }
            return height;
        }
        private void repositionItemsAfterInsert(int height, int index)
        {
            // Runs from the bottom up so each entry moves into an Index already vacated; going
            // upward would briefly give two entries the same Index, and the lookup could return
            // the wrong one.
            for(int i = Items.Count - 1; i >= index; i--)
            {
                Items[i].Location = new Point(0, Items[i].Location.Y + height);
                Items[i].Index++;
            }
        }

        private void RemoveItem(VListviewItem item)
        {
            int index = item.Index;
            // -1 takes the removed entry out of Index lookups while it is still a child, so later
            // entries renumbered into its slot don't collide with it.
            item.Index = -1;
            repositionItemsAfterRemove(item.Height, index);
            // Pulls the view up by the removed height while that stays positive: Value 120 after
            // removing a 100-pixel entry becomes 20, while Value 80 is left unchanged.
            if (scrollBar.Value - item.Height > 0) scrollBar.Value -= item.Height;
            checkScrollbar();
        }

        private void repositionItemsAfterRemove(int height, int index)
        {
            // Runs upward: the entry at index + 1 takes the vacated index first, then each later
            // one follows.
            for (int i = index + 1; i < Items.Count; i++)
            {
                Items[i].Location = new Point(0, Items[i].Location.Y - height);
                Items[i].Index--;
            }
            
        }
        private void Clear()
        {
            scrollBar.Enabled = false;
        }

        private void checkScrollbar()
        {
            // Scrolling only exists while the entries are taller than the list; otherwise the
            // panel snaps back to the top.
            if (itemContainer.Height > this.Height)
            {
                scrollBar.Enabled = true;
                int height = itemContainer.Height - this.Height;
                scrollBar.LargeChange = LargeChange;
                scrollBar.SmallChange = SmallChange;
                // A scroll bar can only be dragged to Maximum - LargeChange + 1, so this makes the
                // furthest reachable Value equal the overflow: a 500-pixel panel in a 300-pixel
                // list with LargeChange 100 gives Maximum 299 and a top Value of 200.
                scrollBar.Maximum = height + LargeChange-1;
                if (scrollBar.Value > height) scrollBar.Value = height;
                itemContainer.Location = new Point(0, -scrollBar.Value);
            }
            else
            {
                itemContainer.Location = Point.Empty;
                scrollBar.Enabled = false;
            }
        }

        private void scrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Ignored while disabled, so the panel stays at the top when everything fits.
            if (scrollBar.Enabled)
            {
                itemContainer.Location = new Point(0, -e.NewValue);
            }
        }
        /// <summary>
        /// Public entry point so a host can forward wheel events it receives; the other Do methods
        /// do the same for keys.
        /// </summary>
        public void DoMouseWheel(MouseEventArgs e)
        {
            this.OnMouseWheel(e);
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Converts Delta into whole notches, negative when turning down: one notch down is
            // -120 / 120 = -1, which raises Value by LargeChange. A partial delta such as 60
            // rounds to 0 and takes the second branch without moving.
            int delta = e.Delta / SystemInformation.MouseWheelScrollDelta;
            if (delta < 0)
            {
                int toBe = (scrollBar.Value - (delta * LargeChange));
                // Capped at the furthest Value a drag can reach, matching checkScrollbar's
                // Maximum.
                if (toBe > scrollBar.Maximum - LargeChange + 1) toBe = scrollBar.Maximum - LargeChange + 1;
                scrollBar.Value = toBe;
                // Setting Value does not raise Scroll, so the handler is called directly to move
                // the panel.
                scrollBar_Scroll(this, new ScrollEventArgs(ScrollEventType.LargeIncrement, toBe));
            }
            else
            {
                int toBe = (scrollBar.Value - (delta * LargeChange));
                if (toBe < scrollBar.Minimum) toBe = scrollBar.Minimum;
                scrollBar.Value = toBe;
                scrollBar_Scroll(this, new ScrollEventArgs(ScrollEventType.LargeDecrement, toBe));
            }
        }

        public void DoPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            this.OnPreviewKeyDown(e);
        }
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Modifiers == Keys.None) //No Modifiers e.g. Strg or Shift
            {
                // Keys.Next and Keys.Prior are Page Down and Page Up.
                if (e.KeyCode == Keys.Next)
                {
                    int toBe = (scrollBar.Value + LargeChange);
                    if (toBe > scrollBar.Maximum - LargeChange + 1) toBe = scrollBar.Maximum - LargeChange + 1;
                    scrollBar.Value = toBe;
                    scrollBar_Scroll(this, new ScrollEventArgs(ScrollEventType.LargeIncrement, toBe));
                }
                else if (e.KeyCode == Keys.Prior)
                {
                    int toBe = (scrollBar.Value - LargeChange);
                    if (toBe < scrollBar.Minimum) toBe = scrollBar.Minimum;
                    scrollBar.Value = toBe;
                    scrollBar_Scroll(this, new ScrollEventArgs(ScrollEventType.LargeDecrement, toBe));
                }
            }
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                // Marks the arrows as input keys so they arrive in OnKeyDown rather than moving
                // focus.
                e.IsInputKey = true;
            }
        }
        public void DoKeyDown(KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }
        /// <summary>
        /// These flags change only through this list's key events, including those forwarded
        /// through DoKeyDown and DoKeyUp.
        /// </summary>
        bool shiftDown = false;
        bool controlDown = false;
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // A key released while focus is elsewhere never reaches OnKeyUp, so the flags are
            // reset here to keep them from sticking.
            shiftDown = false;
            controlDown = false;
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.ShiftKey)
            {
                shiftDown = true;
            }
            else if(e.KeyCode == Keys.ControlKey)
            {
                controlDown = true;
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (Selectable)
                {
                    // Shift with MultiSelect stretches or shrinks the range around the anchor;
                    // otherwise the single selection moves. Ctrl plays no part for arrows.
                    if (shiftDown)
                    {
                        if (MultiSelect)
                        {
                            SelectNextItemBelowShift();
                            return;
                        }
                        SelectNextItemBelow();
                        return;
                    }
                    SelectNextItemBelow();
                }
            }
            else if (e.KeyCode == Keys.Up)
            {
                if (Selectable)
                {
                    if (shiftDown)
                    {
                        if (MultiSelect)
                        {
                            SelectNextItemAboveShift();
                            return;
                        }
                        SelectNextItemAbove();
                        return;
                    }
                    SelectNextItemAbove();
                }
            }
        }

        private void SelectNextItemAboveShift()
        {
            // Scans from the bottom up. A selected entry below the anchor is the range's lower end
            // and is deselected; otherwise the first unselected entry above the anchor, right
            // above the selected block, is added. E.g. anchor 3 with 3 to 5 selected drops 5; with
            // only 3 selected it adds 2. Stops once entry 0 is selected.
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                if (i == 0 && Items[i].Selected) break;
                if (Items[i].Selected && i > firstSelectedIndex)
                {
                    // Deselecting does not scroll, so the entry above is brought into view
                    // explicitly; newly selected entries scroll through the Selected setter.
                    if (i != 0) EnsureVisisble(Items[i - 1]);
                    Items[i].Selected = false;
                    break;
                }
                else if (!Items[i].Selected && i < firstSelectedIndex)
                {
                    Items[i].Selected = true;
                    break;
                }
            }
        }
        private void SelectNextItemBelowShift()
        {
            // Mirror of the upward case: anchor 3 with 1 to 3 selected drops 1 and shows 2; with
            // only 3 selected it adds 4. With the anchor at -1, the first unselected entry is
            // added.
            for (int i = 0; i < Items.Count; i++)
            {
                if (i == Items.Count - 1 && Items[i].Selected) break;
                if (Items[i].Selected && i < firstSelectedIndex)
                {
                    if (i != Items.Count - 1) EnsureVisisble(Items[i + 1]);
                    Items[i].Selected = false;
                    break;
                }
                else if (!Items[i].Selected && i >= firstSelectedIndex)
                {
                    Items[i].Selected = true;
                    break;
                }
            }
        }
        private void SelectNextItemAbove()
        {
            int selectedIndex = -1;
            // Finds the topmost selected entry; with none selected nothing happens.
            foreach (VListviewItem item in Items)
            {
                if (item.Selected)
                {
                    selectedIndex = item.Index;
                    break;
                }
            }
            // Already at the top: collapses any range to entry 0 and makes it the anchor.
            if (selectedIndex == 0)
            {
                DeselectAll();
                firstSelectedIndex = 0;
                Items[0].Selected = true;
                return;
            }
            if (selectedIndex != -1 && selectedIndex > 0)
            {
                DeselectAll();
                firstSelectedIndex = selectedIndex - 1;
                Items[selectedIndex - 1].Selected = true;
            }
        }
        private void SelectNextItemBelow()
        {
            int selectedIndex = -1;
            // Keeps the last match, so this is the bottommost selected entry.
            foreach (VListviewItem item in Items)
            {
                if (item.Selected)
                {
                    selectedIndex = item.Index;
                }
            }
            // With nothing selected, Down starts at the first entry, whereas Up does nothing.
            if (selectedIndex == -1 && Items.Count > 0)
            {
                firstSelectedIndex = 0;
                Items[0].Selected = true;
                return;
            }
            // Already at the bottom: collapses any range to the last entry.
            if (selectedIndex != -1 && selectedIndex == Items.Count - 1)
            {
                DeselectAll();
                firstSelectedIndex = selectedIndex;
                Items[selectedIndex].Selected = true;
                return;
            }
            if (selectedIndex != -1 && selectedIndex < Items.Count - 1)
            {
                DeselectAll();
                firstSelectedIndex = selectedIndex + 1;
                Items[selectedIndex + 1].Selected = true;
            }
        }
        
        private void SelectAllItemsFromFirstToClicked(int clickedIndex)
        {
            DeselectAll();
            // Selects the inclusive range between anchor and clicked entry in either direction:
            // anchor 2 and a click on 5 gives 2 to 5, a click on 0 gives 0 to 2. The anchor itself
            // does not move.
            if (firstSelectedIndex < clickedIndex)
            {
                for (int i = firstSelectedIndex; i <= clickedIndex; i++)
                {
                    Items[i].Selected = true;
                }
            }
            else
            {
                for (int i = clickedIndex; i <= firstSelectedIndex; i++)
                {
                    Items[i].Selected = true;
                }
            }
        }
        public void DoKeyUp(KeyEventArgs e)
        {
            this.OnKeyUp(e);
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.ShiftKey)
            {
                shiftDown = false;
            }
            else if (e.KeyCode == Keys.ControlKey)
            {
                controlDown = false;
            }
        }

        internal void HandleClick(VListviewItem item)
        {
            if (Selectable)
            {
                // A plain click on the only selected entry changes nothing. On a selected entry
                // within a range it collapses the selection to that entry, and on an unselected
                // entry it selects only that one; both changes make it the anchor.
                if (!shiftDown && !controlDown)
                {
                    if (item.Selected)
                    {
                        if (SelectedItems.Count > 1)
                        {
                            DeselectAll();
                            firstSelectedIndex = item.Index;
                            item.Selected = true;
                        }
                    }
                    else
                    {
                        DeselectAll();
                        firstSelectedIndex = item.Index;
                        item.Selected = true;
                    }
                }
                else
                {
                    if (MultiSelect)
                    {
                        // Ctrl takes precedence when both modifiers are held. It toggles the entry
                        // but never deselects the only selected one, and the first entry picked
                        // into an empty selection becomes the anchor.
                        if (controlDown)
                        {
                            if (item.Selected)
                            {
                                if (SelectedItems.Count > 1)
                                {
                                    item.Selected = false;
                                }
                                    
                            }
                            else
                            {
                                if(SelectedItems.Count == 0) firstSelectedIndex = item.Index;
                                item.Selected = true;
                            }
                        }
                        else
                        {
                            // Shift extends from the anchor when anything is selected, otherwise
                            // it starts a new selection at this entry.
                            if (SelectedItems.Count >= 1)
                            {
                                SelectAllItemsFromFirstToClicked(item.Index);
                            }
                            else
                            {
                                firstSelectedIndex = item.Index;
                                item.Selected = true;
                            }
                        }
                    }
                    else
                    {
                        // Without MultiSelect a modified click acts as a single select but leaves
                        // the anchor unchanged.
                        if (SelectedItems.Count > 0)
                        {
                            DeselectAll();
                        }
                        item.Selected = true;
                    }
                }
            }
        }
        private void DeselectAll()
        {
            foreach (VListviewItem item in Items)
            {
                item.Selected = false;
            }
        }
        private void SelectAll()
        {
            foreach (VListviewItem item in Items)
            {
                item.Selected = true;
            }
        }

        public void EnsureVisisble(VListviewItem item)
        {
            // height is the entry's top edge within the panel; the visible band runs from Value to
            // Value + Height.
            int height = getHeightUntill(item.Index);
            if (scrollBar.Value > height)
            {
                int offset = scrollBar.Value - height;
                // toBe works out to height itself, lining the entry's top up with the list's top.
                int toBe = scrollBar.Value - offset;
                scrollBar.Value = toBe;
                scrollBar_Scroll(this, new ScrollEventArgs(ScrollEventType.LargeIncrement, toBe));
            }
            else if(height + item.Height > scrollBar.Value + Height) //possible scroll down
            {
                // Scrolls just far enough to bring the bottom edge in: in a 300-pixel list at
                // Value 0, an entry at 250 with height 100 ends at 350, so Value becomes 50.
                int offset = height + item.Height - (scrollBar.Value + Height);
                int toBe = scrollBar.Value + offset;
                scrollBar.Value = toBe;
                // The handler reads only NewValue, not the event type.
                scrollBar_Scroll(this, new ScrollEventArgs(ScrollEventType.LargeIncrement, toBe));
            }
        }
    }
}
