/*
 * Reads the blockings definition asset, taking blockWidth, yRandomFactor and zPositiveOrder from
 * every Frames/Frame node and logging an error for each key a node lacks. With several such nodes,
 * the last node's values remain.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class BlockingDefinitionParser : Parser
{
	const string blockWidthKey  = "blockWidth";
	const string yRandomFactorKey  = "yRandomFactor";
    const string zPositiveOrderKey = "zPositiveOrder";
	const string nodeKey = "Frames/Frame";

	public float blockWidth;
	public float yRandomFactor;
    public bool  zPositiveOrder;

	private float aspect;
	private float widthAspect;

	bool blockWidthKeyError = true;
	bool yRandomFactorKeyError = true;
    bool zPositiveOrderKeyError = true;

	public BlockingDefinitionParser()
	{
		// widthAspect converts a width in screen pixels to world units: the orthographic height is
		// twice the size, times the camera aspect it gives world width, and dividing by pixel
		// width gives units per pixel. For example size 480, aspect 0.5 and 480 pixels give
		// 480/480 = 1, times GetAspect, which returns 1.
		float orthographicSize = Camera.main.orthographicSize*2;
		float orthographicWidth = Camera.main.aspect*orthographicSize;
		float pixelWidth = Camera.main.pixelWidth;

		aspect = Utils.GetAspect();
		widthAspect = orthographicWidth/pixelWidth * aspect;
	}

	protected override void CallOnNode(ref string name, List<ParserValue> pairs)
	{
		if(name == nodeKey)
		{
			blockWidthKeyError = true;
			yRandomFactorKeyError = true;
            zPositiveOrderKeyError = true;

			foreach(ParserValue pair in pairs)
			{
				if(pair.key == yRandomFactorKey)
				{
					// InvariantCulture makes a value such as 1.5 parse identically whatever the
					// device locale.
					yRandomFactor = float.Parse(pair.value, CultureInfo.InvariantCulture);
					yRandomFactorKeyError = false;
				}
				if(pair.key == blockWidthKey)
				{
					blockWidth = float.Parse(pair.value, CultureInfo.InvariantCulture);
					blockWidth = blockWidth*widthAspect;
					blockWidthKeyError = false;
				}
                if (pair.key == zPositiveOrderKey)
                {
                    zPositiveOrder = bool.Parse(pair.value);
                    zPositiveOrderKeyError = false;
                }
			}

			if(blockWidthKeyError)
			{
				Debug.LogError(asset.name + " parsing error: " + blockWidthKeyError);
			}
			if(yRandomFactorKeyError)
			{
				Debug.LogError(asset.name + " parsing error: " + yRandomFactorKeyError);
			}
            if (zPositiveOrderKeyError)
            {
                Debug.LogError(asset.name + " parsing error: " + zPositiveOrderKeyError);
            }
		}
	}
}
