/*
 * Checks that goods added and used on one manager are saved, so that a new manager created after a
 * restart reads them back.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GoodsTests : GameTest
    {
        [Fact]
        public void Goods_added_and_used_are_read_back_by_the_next_start()
        {
            GoodsManager goods = new GameObject("GoodsManager").AddComponent<GoodsManager>();
            goods.AddGoods(GoodsName.Gold, 250);
            goods.AddGoods(GoodsName.SmallBook, 3);
            goods.UseGoods(GoodsName.SmallBook, 1);

            Restart();
            // Zeroing the static counts means the asserts below pass only if the new manager
            // reloads 250 gold and 3 − 1 = 2 books from the save.
            GoodsManager.Gold = GoodsManager.SmallBook = 0;
            GoodsManager next = new GameObject("GoodsManager").AddComponent<GoodsManager>();

            Assert.Equal(250, GoodsManager.Gold);
            Assert.Equal(2, GoodsManager.SmallBook);
            Assert.Equal(2, next.QueryNum(GoodsName.SmallBook));
        }
    }
}
