/// <summary>
/// Achievement ID strings as named constants, so callers refer to each achievement by field rather
/// than by literal.
/// </summary>
public static class GPGSIds
{
    public const string achievement_good_tunes = "ACHIEVEMENT_ID_GOOD_TUNES";

    public const string achievement_pay_to_win = "ACHIEVEMENT_ID_PAY_TO_WIN";

    public const string achievement_i_did_it_before_it_was_cool = "ACHIEVEMENT_ID_BEFORE_IT_WAS_COOL";

    public const string achievement_yeah_chris = "ACHIEVEMENT_ID_YEAH";

    public const string achievement_sellout = "ACHIEVEMENT_ID_SELLOUT";
}
