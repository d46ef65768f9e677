#if UNITY_EDITOR
using UnityEditor;
#endif
namespace DentedPixel
{
#if UNITY_EDITOR
	[InitializeOnLoad]
#endif
	public class LeanDummy {
#if UNITY_EDITOR
		static LeanDummy(){
			EditorApplication.update += LeanTween.update;
		}
#endif
			
	}
}
