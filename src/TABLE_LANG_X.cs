// lang.u8csv 의 열 번호
public enum TABLE_LANG_X
{
    KO = 0,
    EN = 1,
}
