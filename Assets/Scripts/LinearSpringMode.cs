/*
 * Which side of its rest length a LinearSpring acts on: both, only when compressed, or only when
 * stretched.
 */
public enum LinearSpringMode {
	CompressExtend,
	CompressOnly,
	ExtendOnly
}
