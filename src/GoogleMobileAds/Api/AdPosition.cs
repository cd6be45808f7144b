/*
 * Screen edges, top or bottom, at which a banner ad is placed.
 */
namespace GoogleMobileAds.Api
{
   public enum AdPosition
   {
       Top,
       Bottom
   }
}
