/*
 * Shows an empty-list message next to a scroll view. AddMessage instantiates a prefab under the
 * parent of the inner UIScrollView and fills it through Setup; RemoveMessage destroys it. Setup
 * takes the text from a key built from the message type and sizes the background to fit.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIEmptyMessage : MonoBehaviour
	{
		[SerializeField]
		UILabel _labelText;
		[SerializeField]
		UIWidget _widget;

		public static SimUIEmptyMessage AddMessage( SimUIScrollView scrollView,SimEmptyMessageType mesType  )
		{
			// Invalid creates nothing and returns null, which RemoveMessage accepts.
			if ( mesType == SimEmptyMessageType.Invalid ) { return null; }

			var obj = SimResourceManager.GetPrefab ( "Assets/Sim Assets/Interfaces/Prefabs/Common/SimEmptyMessage.prefab" ).InstantiateAsChild ( scrollView.scrollView.transform.parent );
			var cell = obj.GetComponent <SimUIEmptyMessage> ();
			
			cell.Setup ( mesType );

			return cell;
		}

		public static void RemoveMessage( SimUIScrollView scrollView, SimUIEmptyMessage cell )
		{
			if ( cell != null ) { UnityEngine.Object.Destroy ( cell.gameObject ); }
		}

		public void Setup( SimEmptyMessageType mesType )
		{
			if ( mesType == SimEmptyMessageType.Invalid ) { return; }

			// The text key is "empty_" followed by the enum member's name.
			_labelText.text = SysTextData.GetText("empty_"+mesType.ToString());
			// Adds a 100-unit margin: a label height of 40 gives a background of 140.
			_widget.height = _labelText.height+100;

		}

		public void BgHeightSet( int height )
		{
			_widget.height = height;
		}

		public void LabelAlignment( NGUIText.Alignment alignment )
		{
			_labelText.alignment = alignment;
		}

	}
}
