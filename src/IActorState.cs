/// <summary>
/// 游客状态
/// </summary>
public interface IActorState
{
    void Enter();

    void Update();

    void Exit();
}
