/*
 * Recolours a UI element's vertices as a vertical gradient. It finds the lowest and highest vertex
 * y, then blends each vertex from bottomColor at the bottom to topColor at the top.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu(("UI/Effects/Gradient"))]
public class Gradient : BaseVertexEffect
{
	[SerializeField]
	private Color32 topColor = Color.white;
	
	[SerializeField]
	private Color32 bottomColor = Color.black;

	
	public override void ModifyVertices(List<UIVertex> vertexList)
	{
		
		if (!IsActive() || vertexList.Count == 0)
		{
			return;
		}
		
		int count = vertexList.Count;
		float bottomY = vertexList[0].position.y;
		float topY = vertexList[0].position.y;
		
		for (int i = 1; i < count; i++)
		{
			float y = vertexList[i].position.y;
			if (y > topY)
			{
				topY = y;
			}
			else if (y < bottomY)
			{
				bottomY = y;
			}
		}
		
		float uiElementHeight = topY - bottomY;
		
		for (int i = 0; i < count; i++)
		{
			UIVertex uiVertex = vertexList[i];
			// Example: with bottomY 0 and topY 40, a vertex at y 10 gets a blend factor of 0.25
			// toward topColor.
			uiVertex.color = Color32.Lerp(bottomColor,topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
			vertexList[i] = uiVertex;
		}
	}
}
