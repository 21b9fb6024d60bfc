// Stand-in for Colorful's camera image effects, a renderer: plain Behaviours switched on and off.
using UnityEngine;

public class CC_LookupFilter : Behaviour { }

public class CC_RGBSplit : Behaviour { }

public class CC_RadialBlur : Behaviour { }

public class CC_ContrastVignette : Behaviour
{
	public float darkness;
}
