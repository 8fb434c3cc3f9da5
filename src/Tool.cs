/*
 * Holds eight public flags for one configuration: which labels, markers and mini map are visible
 * and whether the camera can pan or zoom. The constructor sets all of them in parameter order.
 */
using UnityEngine;

public class Tool{

	public bool miniMapVisible ;
	public bool distanceMarkersVisible ;
	public bool canPanCamera ;
	public bool canZoomCamera;

	public bool positionLabelVisible;
	public bool levelLabelVisible;
	public bool energyTotalsLabelVisible;
	public bool surfaceLabelVisible;
	

	public Tool(	bool miniMap, 
					bool distMark,
					bool pCam,
					bool zCam,
					bool pLab,
					bool lLab,
					bool etLab,
					bool sLab)
	{
		miniMapVisible = miniMap ;
		distanceMarkersVisible = distMark ;
		canPanCamera = pCam ;
		canZoomCamera = zCam ;
		positionLabelVisible = pLab;
		levelLabelVisible = lLab ;
		energyTotalsLabelVisible = etLab ;
		surfaceLabelVisible = sLab ;
	}

}
