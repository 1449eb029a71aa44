/*
 * Checks how the user moves between screens: grid rows on the dashboard, opening and closing the
 * side menu, its items on different screens, and the menu item that ends the process. After each
 * step the test checks the screen text or the name of the top activity.
 */
using Xunit;

namespace Tests
{
    public class NavigationTests : DeviceTest
    {
        [Fact]
        public void DashboardGridOpensEachScreenAndBackReturns()
        {
            // Before anyone registers, row 0 reads Register; after registration it becomes My
            // Profile.
            Assert.Contains("0. [ic_images] | Register", Screen);
            Assert.DoesNotContain("My Profile", Screen);
            foreach (var (row, screen) in new[] { (0, "ProfileActivity"), (1, "TrainingScoreBoardActivity"), (2, "TrainingActivity"), (3, "TrainingAttemptActivity") })
            {
                Run("item GridView " + row);
                Assert.Equal(screen, Activity);
                Run("back");
                Assert.Equal("MainActivity", Activity);
            }
        }

        [Fact]
        public void SideMenuOpensClosesAndNavigates()
        {
            Assert.DoesNotContain("menu:", Screen);
            // A tap on menu_icon or a swipe left opens the menu; a touch or a swipe right closes
            // it.
            Assert.Contains("menu:", Run("tap menu_icon"));
            Assert.DoesNotContain("menu:", Run("touch"));
            Assert.Contains("menu:", Run("swipe left"));
            Assert.DoesNotContain("menu:", Run("swipe right"));
            // The first tap hides the description and shows the expand-more icon; the second tap
            // brings the description back.
            Assert.DoesNotContain("txt_description", Run("tap btn_descExpander"));
            Assert.Contains("[ic_expand_more_white_18dp]", Screen);
            Assert.Contains("txt_description", Run("tap btn_descExpander"));

            Run("swipe left");
            Run("item menu 5");
            Assert.Equal("NotificationHandler", Activity);
            Run("swipe left");
            // Each screen has its own menu list id: menu on the dashboard, menuListView on the
            // notifications screen, listViewMenu on the training list.
            Run("item menuListView 3");
            Assert.Equal("TrainingActivity", Activity);
            Run("tap menuIconImageView");
            Run("item listViewMenu 0");
            Assert.Equal("ProfileActivity", Activity);
        }

        [Fact]
        public void MenuCloseEndsTheApp()
        {
            Run("tap menu_icon");
            // Item 7 ends the process, which leaves no activity and sets Platform.Ended.
            Assert.Contains("process ended", Run("item menu 7"));
            Assert.True(StandIn.Platform.Ended);
            Assert.Null(StandIn.Platform.Top);
        }
    }
}
