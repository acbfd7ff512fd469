/*
 * Holds the eight sprite names for success-condition images. PauseDlg and PauseDlgBegin index this
 * list by the game end type minus AI_End_Item_Hole, so the entry order must follow the order of
 * those end types.
 */
using UnityEngine;

public class SuccessInfoData 
{
     
    public static string[] SuccessInfoTypeNameList = new string[] {
                                                                "Ui_tongguantiaojian_heiseyuanquan",
                                                                "Ui_tongguantiaojian_jingxiqiu",
                                                                "Ui_tongguantiaojian_tianping",
                                                                "Ui_tongguantiaojian_qiqiu",
                                                                "Ui_tongguantiaojian_lanzi",
                                                                "Ui_tongguantiaojian_huocai",
                                                                "Ui_tongguantiaojian_yaobai",
                                                                "Ui_tongguantiaojian_rongqi"};
}
