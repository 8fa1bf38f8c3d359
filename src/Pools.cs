using UnityEngine;

/// <summary>
/// Typed wrappers: each hides the base GetOne and returns the component from the pooled object.
/// </summary>
public class CubeObjPool : ObjectPool  {
	public CubeObjPool(CubeObj template, int capacity) : base(template.gameObject, capacity) {
		
	}
	public new CubeObj GetOne(){
		// Assumes every pooled object carries this component, or the result is null.
		CubeObj b = ((GameObject)base.GetOne()).GetComponent<CubeObj>();
		return b;
	}
}
public class PerfectEffectPool : ObjectPool  {
  public PerfectEffectPool(PerfectEffect template, int capacity)
    : base(template.gameObject, capacity)
  {
		
	}
  public new PerfectEffect GetOne(){
    PerfectEffect b = ((GameObject)base.GetOne()).GetComponent<PerfectEffect>();
		return b;
	}
}
public class PerfectStarPool : ObjectPool {
  public PerfectStarPool(PerfectStar template, int capacity)
    : base(template.gameObject, capacity)
  {
  }
  public new PerfectStar GetOne(){
    PerfectStar b = ((GameObject)base.GetOne()).GetComponent<PerfectStar>();
		return b;
	}
}
public class TextEffectPool : ObjectPool  {
  public TextEffectPool(TextEffect template, int capacity)
    : base(template.gameObject, capacity)
  {
		
	}
  public new TextEffect GetOne(){
    TextEffect b = ((GameObject)base.GetOne()).GetComponent<TextEffect>();
		return b;
	}
}
public class BubbleEffectPool : ObjectPool {
  public BubbleEffectPool(BubbleEffect template, int capacity)
    : base(template.gameObject, capacity)
  {
  }
  public new BubbleEffect GetOne(){
    BubbleEffect b = ((GameObject)base.GetOne()).GetComponent<BubbleEffect>();
		return b;
	}
}
public class SoundEffectPool : ObjectPool {
  public SoundEffectPool(SoundEffect template, int capacity)
    : base(template.gameObject, capacity)
  {
  }
  public new SoundEffect GetOne(){
    SoundEffect b = ((GameObject)base.GetOne()).GetComponent<SoundEffect>();
		return b;
	}
}
