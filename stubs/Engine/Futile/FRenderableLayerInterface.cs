// Stand-in for FRenderableLayerInterface (Futile framework): a layer of the renderer (none here).
public interface FRenderableLayerInterface
{
}
