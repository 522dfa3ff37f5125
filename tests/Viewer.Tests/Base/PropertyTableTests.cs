/*
 * Shows a PropertyTable in a real PropertyGrid after one of its properties has been renamed with
 * Set, then finds the grid item under its new label and writes through that item's descriptor.
 */
using System.Windows.Forms;
using Xunit;
using ZENLARIX.Forms;

namespace Viewer.Tests.Base
{
    public class PropertyTableTests
    {
        [Fact]
        public void AGridShowsAndSetsTheTableValues()
        {
            var table = new PropertyTable();
            table.Properties.Add(new PropertySpec("Name", typeof(string), "General", "The name"));
            table["Name"] = "A1";
            // After this, the grid has an entry labelled "Label" that still holds "A1", and "Name"
            // reads as null, so Set moves the value to the new name.
            table.Set("Name", "Label", "Renamed");

            using (var grid = new PropertyGrid())
            {
                grid.SelectedObject = table;
                var item = grid.SelectedGridItem;
                while (item.Parent != null) item = item.Parent;
                GridItem found = null;
                foreach (GridItem category in item.GridItems)
                    foreach (GridItem entry in category.GridItems)
                        if (entry.Label == "Label") found = entry;

                Assert.NotNull(found);
                Assert.Equal("A1", found.Value);
                // Writing through the descriptor goes back into the table, so the change shows up
                // under table["Label"] after the grid is disposed.
                found.PropertyDescriptor.SetValue(table, "B2");
            }
            Assert.Equal("B2", table["Label"]);
            Assert.Null(table["Name"]);
        }
    }
}
