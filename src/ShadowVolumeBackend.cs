/// <summary>
/// Lists the options for how shadow volumes are drawn, either with the stencil buffer or with the
/// alpha channel.
/// </summary>
public enum ShadowVolumeBackend
{
	StencilBuffer,
	StencilBufferNoTwoSided,
	AlphaChannel,
	AlphaChannelNoBlendOp
}
