using System.Collections.Generic;
using ContactPoint.BaseDesign.Wpf.Contacts;
using Xunit;

namespace ContactPoint.Tests
{
    /// <summary>
    /// Mono's WindowsBase has no Dispatcher.BeginInvoke with a priority, so of the contact screens'
    /// view models only the search control's runs here.
    /// </summary>
    public class ContactsViewTests
    {
        [Fact]
        public void SearchTextLeavesFallbackModeAndClearBringsItBack()
        {
            var search = new SearchControlViewModel();
            var notices = new List<string>();
            search.PropertyChanged += (sender, args) => notices.Add(args.PropertyName + "=" + search.FallbackMode);

            search.Text = "acme";
            search.Text = "acme";
            Assert.False(search.FallbackMode);

            search.ClearCommand.Execute(null);
            Assert.True(search.FallbackMode);
            Assert.Equal("", search.Text);
            Assert.Equal(new[] {"Text=True", "FallbackMode=False", "Text=False", "FallbackMode=True"}, notices);
        }
    }
}
