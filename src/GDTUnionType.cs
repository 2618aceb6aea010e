/// <summary>
/// Short-backed enum with two members, GDTUnionOne at 0 and GDTUnionTwo at 1.
/// </summary>
public enum GDTUnionType : short
{
    GDTUnionOne,
    GDTUnionTwo,
}
