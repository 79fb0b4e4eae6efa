/*
 * Pushes sortingLayer and orderInLayer onto cachedRenderer in its first Update, then disables
 * itself. The order is written only if it differs from prevOder.
 */
using UnityEngine;

public class UISorter : MonoBehaviour {

	public	string		sortingLayer;
	public	Renderer	cachedRenderer;
	
	private	string		m_sortingLayerApplied;
	
	public	int			orderInLayer;
	public	int			prevOder;
	
	void Update () {
		if(m_sortingLayerApplied != sortingLayer) {
			m_sortingLayerApplied = sortingLayer;
			cachedRenderer.sortingLayerName = sortingLayer;
		}
		
		if(prevOder != orderInLayer) {
			cachedRenderer.sortingOrder = orderInLayer;
			prevOder = orderInLayer;
		}
		
		GetComponent<UISorter>().enabled = false;
	}
}
