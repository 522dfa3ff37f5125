// Stand-in for MdiTabControl.TabPage and its collection (outside MdiTabControl library): one tab
// that shows one form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MdiTabControl
{
    public class TabPage
    {
        private readonly TabControl _owner;

        internal TabPage(TabControl owner, Form form)
        {
            _owner = owner;
            Form = form;
            Page = new System.Windows.Forms.TabPage(form.Text);
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            Page.Controls.Add(form);
        }

        /// <summary>The form shown in this tab.</summary>
        public Form Form { get; private set; }

        internal System.Windows.Forms.TabPage Page { get; private set; }

        /// <summary>Makes this tab the selected one.</summary>
        public void Select()
        {
            _owner.SelectPage(this);
        }
    }

    public class TabPageCollection : IEnumerable<TabPage>
    {
        private readonly TabControl _owner;
        private readonly List<TabPage> _pages = new List<TabPage>();

        internal TabPageCollection(TabControl owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return _pages.Count; }
        }

        public TabPage this[int index]
        {
            get { return _pages[index]; }
        }

        /// <summary>The tab that shows the form, or null.</summary>
        public TabPage this[Form form]
        {
            get { return _pages.Find(p => p.Form == form); }
        }

        /// <summary>Shows the form in a new, selected tab; closing the form removes the tab.</summary>
        public TabPage Add(Form form)
        {
            TabPage page = new TabPage(_owner, form);
            _pages.Add(page);
            form.TextChanged += (s, e) => page.Page.Text = form.Text;
            form.FormClosed += (s, e) => Remove(page);
            form.Disposed += (s, e) => Remove(page);
            _owner.AddPage(page);
            return page;
        }

        private void Remove(TabPage page)
        {
            if (_pages.Remove(page))
                _owner.RemovePage(page);
        }

        public IEnumerator<TabPage> GetEnumerator()
        {
            return _pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
