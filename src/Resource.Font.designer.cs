#pragma warning disable 1591

namespace CyviMex {
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		public partial class Drawable {
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Font {
			
			// aapt resource value: 0x7F090000
			public const int baijamjuree = 2131296256;
			
			// aapt resource value: 0x7F090001
			public const int kanit = 2131296257;
			
			// aapt resource value: 0x7F090002
			public const int mctcentosa = 2131296258;
			
			// aapt resource value: 0x7F090003
			public const int mctcentosax = 2131296259;
			
			// aapt resource value: 0x7F090004
			public const int pridi = 2131296260;
			
			// aapt resource value: 0x7F090005
			public const int prompt = 2131296261;
			
			// aapt resource value: 0x7F090006
			public const int rinchuporn = 2131296262;
			
			// aapt resource value: 0x7F090007
			public const int thsarabunnew = 2131296263;
			
			// aapt resource value: 0x7F090008
			public const int trirong = 2131296264;
			
			static Font() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Font() {
			}
		}
	}
}
#pragma warning restore 1591
