using UnityEngine;
using StartApp;
public class startapp : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

   /// <summary>
   /// Both banner calls use the 3D banner type; only the position differs.
   /// </summary>
   public static void bannerbottom(){
	StartApp.StartAppWrapper.addBanner( StartApp.StartAppWrapper.BannerType.THREED, StartApp.StartAppWrapper.BannerPosition.BOTTOM );
	}
    public static void bannertop(){
	StartApp.StartAppWrapper.addBanner( StartApp.StartAppWrapper.BannerType.THREED, StartApp.StartAppWrapper.BannerPosition.TOP );
	}
     /// <summary>
     /// Removal takes only a position, so it hides whichever banner sits there.
     /// </summary>
     public static void hidebannerbottom(){
	StartApp.StartAppWrapper.removeBanner( StartApp.StartAppWrapper.BannerPosition.BOTTOM );
        } 
     public static void hidebannertop(){
	StartApp.StartAppWrapper.removeBanner( StartApp.StartAppWrapper.BannerPosition.TOP );
        }
}
