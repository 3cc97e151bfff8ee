public enum MenuState
{
    /// <summary>
    /// none is 0, so an unset MenuState field reads as none.
    /// </summary>
    none,
    stat,       // 스텟
    inventory,  // 인벤토리
    backMenu,  // 설정
    shop      // 상점
}
