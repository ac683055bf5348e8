//클래스의 인스턴스를 하나만 생성할 수 있는 패턴

public class TSingleton<T> where T : class, new () 
{
    //사용할 인스턴스
    public static T Instance { get; private set; }

    //초기화시 인스턴스 생성
    static TSingleton() 
    { 
        // The static constructor runs once per T, before the first access.
        if (TSingleton<T>.Instance == null) 
            TSingleton<T>.Instance = new T(); 
    }

    public TSingleton() { }

    //정보 초기화.
    public virtual void Clear()
    {
        // References taken earlier keep pointing at the old object.
        TSingleton<T>.Instance = null;
        TSingleton<T>.Instance = new T();
    }

}
