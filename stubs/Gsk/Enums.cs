// Stand-in for the outside GSK binding layer, written from the library's callers: the GSK enums
// that the src/ files name, with the values of GSK's headers and, for the newer ones, of GTK's
// documentation.
namespace Gsk {

	using System;

	/// <summary>
	/// How the top layer is blended onto the bottom one, sequential from Default = 0.
	/// </summary>
	public enum BlendMode {

		Default = 0,
		Multiply,
		Screen,
		Overlay,
		Darken,
		Lighten,
		ColorDodge,
		ColorBurn,
		HardLight,
		SoftLight,
		Difference,
		Exclusion,
		Color,
		Hue,
		Saturation,
		Luminosity,
	}

	/// <summary>
	/// The filter used when a texture is scaled: Linear = 0, Nearest = 1, Trilinear = 2.
	/// </summary>
	public enum ScalingFilter {

		Linear,
		Nearest,
		Trilinear,
	}

	/// <summary>
	/// How a mask is applied: Alpha = 0, InvertedAlpha = 1, Luminance = 2, InvertedLuminance = 3.
	/// Available in GTK 4.10 and later.
	/// </summary>
	public enum MaskMode {

		Alpha,
		InvertedAlpha,
		Luminance,
		InvertedLuminance,
	}

	/// <summary>
	/// The Porter/Duff compositing operator, sequential from Source = 0 in the native order.
	/// Available in GTK 4.22 and later.
	/// </summary>
	public enum PorterDuff {

		Source,
		Dest,
		SourceOverDest,
		DestOverSource,
		SourceInDest,
		DestInSource,
		SourceOutDest,
		DestOutSource,
		SourceAtopDest,
		DestAtopSource,
		Xor,
		Clear,
	}

	/// <summary>
	/// What an isolation node isolates its child from; bits as in the native flags, All sets every
	/// bit (including features added later). Available in GTK 4.22 and later.
	/// </summary>
	[Flags]
	public enum Isolation {

		None = 0,
		Background = 1 << 0,
		CopyPaste = 1 << 1,
		All = -1,
	}

	/// <summary>
	/// Which points of a path count as inside: Winding = 0, EvenOdd = 1.
	/// Available in GTK 4.14 and later.
	/// </summary>
	public enum FillRule {

		Winding,
		EvenOdd,
	}

	/// <summary>
	/// The kind of a render node, sequential from NotARenderNode = 0 in the native order; the
	/// values after GlShaderNode came with GTK 4.10 (TextureScale, Mask) and 4.14 (Fill, Stroke,
	/// Subsurface).
	/// </summary>
	public enum RenderNodeType {

		NotARenderNode = 0,
		ContainerNode,
		CairoNode,
		ColorNode,
		LinearGradientNode,
		RepeatingLinearGradientNode,
		RadialGradientNode,
		RepeatingRadialGradientNode,
		ConicGradientNode,
		BorderNode,
		TextureNode,
		InsetShadowNode,
		OutsetShadowNode,
		TransformNode,
		OpacityNode,
		ColorMatrixNode,
		RepeatNode,
		ClipNode,
		RoundedClipNode,
		ShadowNode,
		BlendNode,
		CrossFadeNode,
		TextNode,
		BlurNode,
		DebugNode,
		GlShaderNode,
		TextureScaleNode,
		MaskNode,
		FillNode,
		StrokeNode,
		SubsurfaceNode,
	}
}
