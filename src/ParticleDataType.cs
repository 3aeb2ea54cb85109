/// <summary>
/// How a particle moves: straight, scrolled with the level, or swaying on a sine in X or Y.
/// </summary>
public enum ParticleDataType { Normal, GameScroll, SinX, SinY }
