/// <summary>
/// Five classes, each with a static Init whose body is empty, so calling any of them does nothing.
/// </summary>
public class Serialize
{
    public static void Init()
    {
    }
}

public class Serialize_cb
{
    public static void Init()
    {
    }
}

public class Serialize_mouzi
{
    public static void Init()
    {
    }
}

public class Serialize_mh
{
    public static void Init()
    {
    }
}

public class Serialize_zxf
{
    public static void Init()
    {
    }
}
