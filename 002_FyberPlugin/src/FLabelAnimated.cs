/*
 * Draws a label whose letters each get their own colour, offset, scale and rotation from an
 * FTextEffect. Setting text re-initialises the effect with one slot per non-newline character.
 * Setting effectTime advances the effect's tweens and sets _isAlphaDirty. PopulateRenderLayer then
 * writes four vertices per letter quad and reads the effect through a running letter counter, so
 * letter order must match the order the effect was sized for.
 */
using UnityEngine;

public class FLabelAnimated : FLabel
{
	private FTextEffect effect_;
	private float effectTime_;
	private float effectPhase_;
	private string text_;

    public FLabelAnimated(string fontName) : this(fontName, new FTextParams()) { }

    public FLabelAnimated(string fontName, FTextParams textParams) : base(fontName, string.Empty, textParams)
    {
		effect_ = new FTextEffect();
		// Starting at -1 means the first real time assignment differs and runs the effect update.
		effectTime_ = -1.0f;
    }

    public FTextEffect effect
    {
        get { return effect_; }
    }

    public float effectPhase
    {
        get { return effectPhase_; }
        set { effectPhase_ = value; }
    }

    public float effectTime
    {
        get { return effectTime_; }
        set
        {
            if (effectTime_ != value)
            {
                effectTime_ = value;
				// The effect is only evaluated when the time changes; assigning the same value
				// twice does nothing.
				effect_.Update(effectTime_, effectPhase_);
                _isAlphaDirty = true;
            }
        }
    }

	public override string text
    {
		get { return text_; }
		set
        {
			if (text_ != value)
            {
                text_ = value;
				// The effect is resized before base.text rebuilds the quads. Its keys reset to
				// white, zero offset, no rotation and unit scale, which discards any running
				// tween.
				effect_.Init(text_);
				base.text = value;
                _isAlphaDirty = true;
            }
        }
    }

	public override void PopulateRenderLayer()
    {
		// Runs only while the label is on stage and has facets allocated.
		if (_isOnStage && _firstFacetIndex != -1)
        {
            _isMeshDirty = false;
            Vector3[] verts = _renderLayer.vertices;
            Vector2[] uvs = _renderLayer.uvs;
            Color[] colors = _renderLayer.colors;
            // Each letter owns four consecutive vertices from the first facet, in top-left,
            // top-right, bottom-right, bottom-left order.
            int vertexIterator = _firstFacetIndex * 4;
            int v0 = vertexIterator;
            int v1 = vertexIterator + 1;
            int v2 = vertexIterator + 2;
            int v3 = vertexIterator + 3;

			int letterIndex = 0;
			int lineCount = _letterQuadLines.Length;
			for (int i = 0; i < lineCount; i++)            
			{		
				FLetterQuad[] quads = _letterQuadLines[i].quads;
				int quadCount = quads.Length;
				for (int j = 0; j < quadCount; j++)
				{            
					FLetterQuad quad = quads[j];
					FCharInfo charInfo = quad.charInfo;

					Color color = effect_.GetColor(letterIndex);
					// The effect colour's alpha is multiplied by the label's alpha.
					color.a *= _alphaColor.a;

					Vector2 position = effect_.GetPosition(letterIndex);
					Vector2 scale = effect_.GetScale(letterIndex);					
					float radiansX = effect_.GetRotation(letterIndex);

					// Each corner offset (a, b) from the quad centre is rotated to (a·cos − b·sin,
					// a·sin + b·cos); at 90 degrees, (1, 0) becomes (0, 1).
					float sinX = Mathf.Sin(radiansX);
					float cosX = Mathf.Cos(radiansX);
					Rect r = quad.rect;	
					Vector2 center = r.center;
					float cx = center.x;
					float cy = center.y;
					float cornerX = r.xMin;
					float cornerY = r.yMax;
					float a = cornerX-cx;
					float b = cornerY-cy;
					float tl_x = a*cosX - b*sinX;
					float tl_y = a*sinX + b*cosX;
					
					// The corners go top-left, top-right, bottom-right, bottom-left, each reusing
					// one offset from the previous corner.
					cornerX = r.xMax;
					a = cornerX-cx;
					float tr_x = a*cosX - b*sinX;
					float tr_y = a*sinX + b*cosX;
					
					cornerY = r.yMin;
					b = cornerY-cy;
					float br_x = a*cosX - b*sinX;
					float br_y = a*sinX + b*cosX;
					
					cornerX = r.xMin;
					a = cornerX-cx;
					float bl_x = a*cosX - b*sinX;
					float bl_y = a*sinX + b*cosX;

					// The centre moves by the effect offset and shifts by the anchor times the
					// text size, so an anchor of 0.5 centres the text.
					cx += position.x - textRect.width * anchorX;
					cy += position.y - textRect.height * anchorY;

					// Scale is applied to the rotated offsets around the centre, and then the
					// centre is added back.
					tl_x = tl_x*scale.x + cx;
					tl_y = tl_y*scale.y + cy;
					
					tr_x = tr_x*scale.x + cx;
					tr_y = tr_y*scale.y + cy;
					
					br_x = br_x*scale.x + cx;
					br_y = br_y*scale.y + cy;
					
					bl_x = bl_x*scale.x + cx;
					bl_y = bl_y*scale.y + cy;

					_concatenatedMatrix.ApplyVector3FromLocalVector2(ref verts[v0], new Vector2(tl_x, tl_y), 0.0f);
					_concatenatedMatrix.ApplyVector3FromLocalVector2(ref verts[v1], new Vector2(tr_x, tr_y), 0.0f);
					_concatenatedMatrix.ApplyVector3FromLocalVector2(ref verts[v2], new Vector2(br_x, br_y), 0.0f);
					_concatenatedMatrix.ApplyVector3FromLocalVector2(ref verts[v3], new Vector2(bl_x, bl_y), 0.0f);

					uvs[v0] = charInfo.uvTopLeft;
					uvs[v1] = charInfo.uvTopRight;
					uvs[v2] = charInfo.uvBottomRight;
					uvs[v3] = charInfo.uvBottomLeft;
					
					colors[v0] = color;
					colors[v1] = color;
					colors[v2] = color;
					colors[v3] = color;

					v0 += 4;
					v1 += 4;
					v2 += 4;
					v3 += 4;			
					
					letterIndex++;
				}
			}
            // Tells the render layer that the vertex data changed.
            _renderLayer.HandleVertsChange();
        }
    }
}
