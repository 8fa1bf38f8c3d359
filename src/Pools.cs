/*
 * Typed wrappers over ObjectPool, one for each effect or object kind. Each GetOne hides the base
 * method, casts the pooled Object to GameObject and returns its component.
 */
using UnityEngine;

public class CubeObjPool : ObjectPool  {
	public CubeObjPool(CubeObj template, int capacity) : base(template.gameObject, capacity) {
		
	}
	/// <summary>
	/// The returned object is still inactive; the caller's Show/Play call activates it.
	/// </summary>
	public new CubeObj GetOne(){
		return ((GameObject)base.GetOne()).GetComponent<CubeObj>();
	}
}
public class PerfectEffectPool : ObjectPool  {
  public PerfectEffectPool(PerfectEffect template, int capacity)
    : base(template.gameObject, capacity)
  {
		
	}
  public new PerfectEffect GetOne(){
    return ((GameObject)base.GetOne()).GetComponent<PerfectEffect>();
	}
}
public class PerfectStarPool : ObjectPool {
  public PerfectStarPool(PerfectStar template, int capacity)
    : base(template.gameObject, capacity)
  {
  }
  public new PerfectStar GetOne(){
    return ((GameObject)base.GetOne()).GetComponent<PerfectStar>();
	}
}
public class TextEffectPool : ObjectPool  {
  public TextEffectPool(TextEffect template, int capacity)
    : base(template.gameObject, capacity)
  {
		
	}
  public new TextEffect GetOne(){
    return ((GameObject)base.GetOne()).GetComponent<TextEffect>();
	}
}
public class BubbleEffectPool : ObjectPool {
  public BubbleEffectPool(BubbleEffect template, int capacity)
    : base(template.gameObject, capacity)
  {
  }
  public new BubbleEffect GetOne(){
    return ((GameObject)base.GetOne()).GetComponent<BubbleEffect>();
	}
}
public class SoundEffectPool : ObjectPool {
  public SoundEffectPool(SoundEffect template, int capacity)
    : base(template.gameObject, capacity)
  {
  }
  public new SoundEffect GetOne(){
    return ((GameObject)base.GetOne()).GetComponent<SoundEffect>();
	}
}
