/*
 * Selects a random item in a list box through an eagerly created single instance.
 */
namespace Touhou_Doujin_Reader.Controller
{
    using System;
    using System.Windows.Forms;

    public sealed class RandomnessBusiness
    {
        private static readonly RandomnessBusiness Instance = new RandomnessBusiness();

        static RandomnessBusiness()
        {
        }
        private RandomnessBusiness()
        {
        }

        public static RandomnessBusiness GetInstance()
        {
            return RandomnessBusiness.Instance;
        }

        internal void SelectRandomDoujin(ListBox doujinList)
        {
            var count = doujinList.Items.Count;
            // Seeding with the current millisecond means calls within the same millisecond pick
            // the same item.
            var rand = new Random(DateTime.Now.Millisecond);
            // The list must not be empty: Next(0) returns 0 and Items[0] then throws.
            doujinList.SelectedItem = doujinList.Items[rand.Next(count)];
        }
    }
}
