/*
 * Holds per-project settings edited in the inspector, such as titles, store and ad IDs, flags and
 * define-symbol lists. It exposes them through static getters backed by one static instance, which
 * is set in Awake. ExecuteInEditMode makes Awake run in the editor as well. Some getters fall back
 * when the instance or a field is missing, while others read the instance directly. Store links
 * choose a Google Play or an Amazon form through PBInfo.UseGooglePlay. Company-specific addresses
 * are chosen by searching the lowercased company name for fixed substrings.
 */
using UnityEngine;


    [ExecuteInEditMode]
    public class PBProjectProperties : MonoBehaviour {
        
        public const string andriodAmazonAppIDDefault = "YOUR_AMAZON_APP_ID";
        public const string androidAdMobIDDefault = "YOUR_ADMOB_BANNER_ID";
        public const string androidAdMobID_InterstitialDefault = "YOUR_ADMOB_INTERSTITIAL_ID";
        
        public bool hasAds;
        public bool clearAdsPurchased;
        public bool clearPlayerPrefs;
        public bool cheatMode;

        public string appTitle;
        public string appBundleID;
        public string companyName;
    
        /// <summary>
        /// When this is null or empty, InitialAppReviewURL falls back to CompanyURL.
        /// </summary>
        [HideInInspector]
        public string initialAppReviewURL; //usually CompanyURL
        public bool useAmazonSandbox;
        [HideInInspector]
        public string iOSAmazonAppID;
        public string amazonAppID;
        
        public string androidAdMobBannerID;
        public string androidAdMobInterstitialID;
        
        [HideInInspector]
        public string iOSAdMobBannderID;
        [HideInInspector]
        public string iOSAdMobInterstitialID;

        [HideInInspector]
        public string moPubBannerID;
        [HideInInspector]
        public string moPubInterstitialID;
        
        public string bundleVersion;
        public int bundleVersionCode;
    
        [HideInInspector]
        public iosDeviceType iosDebugDisplaySettings;
        
        //script define symbols
        public string[] generalDefineSymbols;	
        public string[] androidDefineSymbols;
        public string[] iosDefineSymbols;
        
        public string andGA_TrackerID;
        
        [HideInInspector]
        public string googlePlayPublicKey;	
        
        private static PBProjectProperties instance;
        
        /// <summary>
        /// Returns 1.0.0 when no instance has registered, so it can be read before Awake.
        /// </summary>
        public static string BundleVersion { get { return instance == null ? "1.0.0" : instance.bundleVersion; } }
        /// <summary>
        /// There are three outcomes: no instance gives an empty string with a warning, a null or
        /// empty field gives CompanyURL with a warning, and otherwise the stored URL is returned.
        /// </summary>
        public static string InitialAppReviewURL { 
			get { 
				if(instance != null) {
					if(instance.initialAppReviewURL == null || instance.initialAppReviewURL.Length == 0) {	
						Debug.LogWarning ("AppReview URL not set, using companyURL");
						return CompanyURL; 
					}
					else
						return instance.initialAppReviewURL; 
				} else {
					Debug.LogWarning("Instance not set - returning empty string");
					return string.Empty; 
				}
					
			} 
		} 
        
        public static string GATrackerID { get { return instance != null ? instance.andGA_TrackerID : string.Empty; } }
		/// <summary>
		/// On Google Play with a non-empty company name, it picks one of two fixed developer pages
		/// depending on whether the name contains "purple". Otherwise it builds an Amazon link that
		/// lists all apps for appBundleID.
		/// </summary>
		public static string AllAppsLink {
			 get { 
				 if(PBInfo.UseGooglePlay && (instance.companyName != null && instance.companyName.Length > 0)) { 
                     return instance.companyName.ToLower().Contains("purple") ? "https://play.google.com/store/apps/developer?id=Maple+Games+LLC" : "https://play.google.com/store/apps/developer?id=Birch+Games+LLC"; 
                 }
				 
				 return "http://www.amazon.com/gp/mas/dl/android?p=" + instance.appBundleID + "&showAll=1";
			 }
		}
		
		/// <summary>
		/// The CompanyURL starting value is always overwritten by one of the two store detail
		/// forms. For example, bundle ID com.x.y on Google Play gives the Play details address
		/// ending in id=com.x.y.
		/// </summary>
		public static string AppURL {
			get { 
				string appURL = CompanyURL;
				if(PBInfo.UseGooglePlay)
					appURL = "http://play.google.com/store/apps/details?id=" + AppBundleID;
				else
					appURL = "http://www.amazon.com/gp/mas/dl/android?p=" + AppBundleID;
					
				return appURL; 
			}
		}
		
		/// <summary>
		/// This getter and the ones that follow read instance without a null check, so Awake must
		/// have run first.
		/// </summary>
		public static string AppTitle { get { return instance.appTitle; } }
        public static string AppBundleID { get { return instance.appBundleID; }  }
        /// <summary>
        /// Starts from a generic default. A name containing "purple", or failing that "creator", in
        /// any letter case, selects one of two company sites instead.
        /// </summary>
        public static string CompanyURL {
			get { 
				string companyURL = "http://www.google.com";
				if(instance.companyName != null && instance.companyName.Length > 0) {
					if(instance.companyName.ToLower().Contains("purple"))
						companyURL = "http://www.maplegames.example";
					else if(instance.companyName.ToLower().Contains("creator"))
						companyURL = "http://www.birchgames.example";
				}
				
				return companyURL;
			}
		}
		
		/// <summary>
		/// Removes every " LLC", so "Some Studio LLC" becomes "Some Studio".
		/// </summary>
		public static string CompanyName {
			get { 
				return instance.companyName.Replace(" LLC", string.Empty); 
			}
		}
		
		/// <summary>
		/// Uses the same substring test as CompanyURL and appends a matching page name to the base
		/// address. If nothing matches, it returns the bare base address.
		/// </summary>
		public static string FacebookPageURL {
			 get { 
				 string fbURL = "http://www.facebook.com/";
				 if(instance.companyName != null && instance.companyName.Length > 0) {
					 if(instance.companyName.ToLower().Contains("purple"))
						 return fbURL + "maplegames";
					 else if(instance.companyName.ToLower().Contains("creator"))
						 return fbURL + "birchgames";
				 }
				 
				 return fbURL;
		 	 }
		}
        public static string AdMobBannerID { get { return instance.androidAdMobBannerID; } }
        public static string AmazonAppID { get { return instance.amazonAppID; } }
		public static string MoPubBannerID { get { return instance.moPubBannerID; } }
		public static string MoPubInterstitialID { get { return instance.moPubInterstitialID; } }
		public static string AdMobInterstitialID { get { return instance.androidAdMobInterstitialID; } }
		/// <summary>
		/// Ignores the instance, returns the fixed tokens "1" to "5", and logs a warning on every
		/// read.
		/// </summary>
		public static string[] AllPurchaseTokens { 
			get {
                Debug.LogWarning("Purchases disabled by #define");
                return new string[] { "1", "2", "3", "4", "5" };
			} 
		}
		public static bool HasAds { get { return instance.hasAds; } }
		/// <summary>
		/// Reads the bannersEnabled instance field, which defaults to true.
		/// </summary>
		public static bool BannersEnabled { 
			get { 
                return instance.bannersEnabled; 
            } 
        }
        public static bool CheatMode { get { return instance.cheatMode; } }
        public bool bannersEnabled = true;
		/// <summary>
		/// The first instance to wake becomes the shared one. Any later instance destroys only this
		/// component and leaves its GameObject in place.
		/// </summary>
		void Awake () {
		
			if(instance != null) {
                Debug.Log("Duplicate propertysettings!");
				Destroy(this);
			} else {
				instance = this;
			}
				
			
		}
	
	
        /// <summary>
        /// Replaces every "&amp;" with "and", so "Salt &amp; Pepper" becomes "Salt and Pepper".
        /// </summary>
        private static string validString(string stringIn) {
			if(stringIn.Contains("&"))
				stringIn = stringIn.Replace("&", "and");
			    
			return stringIn;
		}
		
		private string lastScriptDefines;
    	private string lastScenePath;
	}
