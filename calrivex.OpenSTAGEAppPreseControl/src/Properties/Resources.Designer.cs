/*
 * Strongly typed access to the palette images and the two cursors (black_mouse: presentation
 * cursor, eraser1: eraser cursor, both .cur data) in Resources.resx. The images are blank
 * placeholders: plain frames for enabled (e_), grey for disabled (d_) and blue for selected (s_).
 */
namespace calrivex.OpenSTAGEAppPreseControl.Properties {
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("calrivex.OpenSTAGEAppPreseControl.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static byte[] black_mouse { get { return (byte[])ResourceManager.GetObject("black_mouse", resourceCulture); } }
        internal static System.Drawing.Bitmap close { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("close", resourceCulture); } }
        internal static System.Drawing.Bitmap createcolorIcon { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("createcolorIcon", resourceCulture); } }
        internal static System.Drawing.Bitmap d_11_range { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_11_range", resourceCulture); } }
        internal static System.Drawing.Bitmap d_12_pen { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_12_pen", resourceCulture); } }
        internal static System.Drawing.Bitmap d_13_marker { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_13_marker", resourceCulture); } }
        internal static System.Drawing.Bitmap d_14_eraser { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_14_eraser", resourceCulture); } }
        internal static System.Drawing.Bitmap d_15_figure { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_15_figure", resourceCulture); } }
        internal static System.Drawing.Bitmap d_16_circle_blank { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_16_circle_blank", resourceCulture); } }
        internal static System.Drawing.Bitmap d_17_circle { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_17_circle", resourceCulture); } }
        internal static System.Drawing.Bitmap d_18_triangle_blank { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_18_triangle_blank", resourceCulture); } }
        internal static System.Drawing.Bitmap d_19_triangle { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_19_triangle", resourceCulture); } }
        internal static System.Drawing.Bitmap d_20_square_blank { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_20_square_blank", resourceCulture); } }
        internal static System.Drawing.Bitmap d_21_square { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_21_square", resourceCulture); } }
        internal static System.Drawing.Bitmap d_22_arrow { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_22_arrow", resourceCulture); } }
        internal static System.Drawing.Bitmap d_23_double_headed_arrow { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_23_double_headed_arrow", resourceCulture); } }
        internal static System.Drawing.Bitmap d_24_straight_line { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_24_straight_line", resourceCulture); } }
        internal static System.Drawing.Bitmap d_25_picture { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_25_picture", resourceCulture); } }
        internal static System.Drawing.Bitmap d_26_line { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_26_line", resourceCulture); } }
        internal static System.Drawing.Bitmap d_27_solid_line { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_27_solid_line", resourceCulture); } }
        internal static System.Drawing.Bitmap d_28_dotted_line { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_28_dotted_line", resourceCulture); } }
        internal static System.Drawing.Bitmap d_29_size_1 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_29_size_1", resourceCulture); } }
        internal static System.Drawing.Bitmap d_30_size_2 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_30_size_2", resourceCulture); } }
        internal static System.Drawing.Bitmap d_31_size_3 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_31_size_3", resourceCulture); } }
        internal static System.Drawing.Bitmap d_32_size_4 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_32_size_4", resourceCulture); } }
        internal static System.Drawing.Bitmap d_33_size_5 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_33_size_5", resourceCulture); } }
        internal static System.Drawing.Bitmap d_34_color { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_34_color", resourceCulture); } }
        internal static System.Drawing.Bitmap d_35_red { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_35_red", resourceCulture); } }
        internal static System.Drawing.Bitmap d_36_blue { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_36_blue", resourceCulture); } }
        internal static System.Drawing.Bitmap d_37_yellow { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_37_yellow", resourceCulture); } }
        internal static System.Drawing.Bitmap d_38_white { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_38_white", resourceCulture); } }
        internal static System.Drawing.Bitmap d_39_black { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_39_black", resourceCulture); } }
        internal static System.Drawing.Bitmap d_42_undo { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_42_undo", resourceCulture); } }
        internal static System.Drawing.Bitmap d_43_redo { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_43_redo", resourceCulture); } }
        internal static System.Drawing.Bitmap d_44_small { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_44_small", resourceCulture); } }
        internal static System.Drawing.Bitmap d_45_big { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_45_big", resourceCulture); } }
        internal static System.Drawing.Bitmap d_46_buck_page { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_46_buck_page", resourceCulture); } }
        internal static System.Drawing.Bitmap d_47_next_page { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_47_next_page", resourceCulture); } }
        internal static System.Drawing.Bitmap d_48_add_new_page { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_48_add_new_page", resourceCulture); } }
        internal static System.Drawing.Bitmap d_49_delete { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_49_delete", resourceCulture); } }
        internal static System.Drawing.Bitmap d_50_clear { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_50_clear", resourceCulture); } }
        internal static System.Drawing.Bitmap d_51_all_clear { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_51_all_clear", resourceCulture); } }
        internal static System.Drawing.Bitmap d_52_delete_add_page { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_52_delete_add_page", resourceCulture); } }
        internal static System.Drawing.Bitmap d_53_open { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_53_open", resourceCulture); } }
        internal static System.Drawing.Bitmap d_54_save { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_54_save", resourceCulture); } }
        internal static System.Drawing.Bitmap d_55_data_save { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_55_data_save", resourceCulture); } }
        internal static System.Drawing.Bitmap d_56_pic_save { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_56_pic_save", resourceCulture); } }
        internal static System.Drawing.Bitmap d_57_all_pic_save { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_57_all_pic_save", resourceCulture); } }
        internal static System.Drawing.Bitmap d_58_Print { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_58_Print", resourceCulture); } }
        internal static System.Drawing.Bitmap d_59_hide_stroke { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_59_hide_stroke", resourceCulture); } }
        internal static System.Drawing.Bitmap d_60_stop_page { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_60_stop_page", resourceCulture); } }
        internal static System.Drawing.Bitmap d_65_hand { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("d_65_hand", resourceCulture); } }
        internal static System.Drawing.Bitmap e_09_FormTypeChange { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_09_FormTypeChange", resourceCulture); } }
        internal static System.Drawing.Bitmap e_11_range { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_11_range", resourceCulture); } }
        internal static System.Drawing.Bitmap e_12_pen { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_12_pen", resourceCulture); } }
        internal static System.Drawing.Bitmap e_13_marker { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_13_marker", resourceCulture); } }
        internal static System.Drawing.Bitmap e_14_eraser { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_14_eraser", resourceCulture); } }
        internal static System.Drawing.Bitmap e_15_figure { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_15_figure", resourceCulture); } }
        internal static System.Drawing.Bitmap e_16_circle_blank { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_16_circle_blank", resourceCulture); } }
        internal static System.Drawing.Bitmap e_17_circle { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_17_circle", resourceCulture); } }
        internal static System.Drawing.Bitmap e_18_triangle_blank { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_18_triangle_blank", resourceCulture); } }
        internal static System.Drawing.Bitmap e_19_triangle { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_19_triangle", resourceCulture); } }
        internal static System.Drawing.Bitmap e_20_square_blank { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_20_square_blank", resourceCulture); } }
        internal static System.Drawing.Bitmap e_21_square { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_21_square", resourceCulture); } }
        internal static System.Drawing.Bitmap e_22_arrow { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_22_arrow", resourceCulture); } }
        internal static System.Drawing.Bitmap e_23_double_headed_arrow { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_23_double_headed_arrow", resourceCulture); } }
        internal static System.Drawing.Bitmap e_24_straight_line { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_24_straight_line", resourceCulture); } }
        internal static System.Drawing.Bitmap e_25_picture { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_25_picture", resourceCulture); } }
        internal static System.Drawing.Bitmap e_26_line { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_26_line", resourceCulture); } }
        internal static System.Drawing.Bitmap e_27_solid_line { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_27_solid_line", resourceCulture); } }
        internal static System.Drawing.Bitmap e_28_dotted_line { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_28_dotted_line", resourceCulture); } }
        internal static System.Drawing.Bitmap e_29_size_1 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_29_size_1", resourceCulture); } }
        internal static System.Drawing.Bitmap e_30_size_2 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_30_size_2", resourceCulture); } }
        internal static System.Drawing.Bitmap e_31_size_3 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_31_size_3", resourceCulture); } }
        internal static System.Drawing.Bitmap e_32_size_4 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_32_size_4", resourceCulture); } }
        internal static System.Drawing.Bitmap e_33_size_5 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_33_size_5", resourceCulture); } }
        internal static System.Drawing.Bitmap e_34_color { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_34_color", resourceCulture); } }
        internal static System.Drawing.Bitmap e_35_red { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_35_red", resourceCulture); } }
        internal static System.Drawing.Bitmap e_36_blue { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_36_blue", resourceCulture); } }
        internal static System.Drawing.Bitmap e_37_yellow { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_37_yellow", resourceCulture); } }
        internal static System.Drawing.Bitmap e_38_white { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_38_white", resourceCulture); } }
        internal static System.Drawing.Bitmap e_39_black { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_39_black", resourceCulture); } }
        internal static System.Drawing.Bitmap e_42_undo { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_42_undo", resourceCulture); } }
        internal static System.Drawing.Bitmap e_43_redo { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_43_redo", resourceCulture); } }
        internal static System.Drawing.Bitmap e_44_small { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_44_small", resourceCulture); } }
        internal static System.Drawing.Bitmap e_45_big { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_45_big", resourceCulture); } }
        internal static System.Drawing.Bitmap e_46_buck_page { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_46_buck_page", resourceCulture); } }
        internal static System.Drawing.Bitmap e_47_next_page { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_47_next_page", resourceCulture); } }
        internal static System.Drawing.Bitmap e_48_add_new_page { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_48_add_new_page", resourceCulture); } }
        internal static System.Drawing.Bitmap e_49_delete { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_49_delete", resourceCulture); } }
        internal static System.Drawing.Bitmap e_50_clear { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_50_clear", resourceCulture); } }
        internal static System.Drawing.Bitmap e_51_all_clear { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_51_all_clear", resourceCulture); } }
        internal static System.Drawing.Bitmap e_52_delete_add_page { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_52_delete_add_page", resourceCulture); } }
        internal static System.Drawing.Bitmap e_53_open { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_53_open", resourceCulture); } }
        internal static System.Drawing.Bitmap e_54_save { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_54_save", resourceCulture); } }
        internal static System.Drawing.Bitmap e_55_data_save { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_55_data_save", resourceCulture); } }
        internal static System.Drawing.Bitmap e_56_pic_save { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_56_pic_save", resourceCulture); } }
        internal static System.Drawing.Bitmap e_57_all_pic_save { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_57_all_pic_save", resourceCulture); } }
        internal static System.Drawing.Bitmap e_58_Print { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_58_Print", resourceCulture); } }
        internal static System.Drawing.Bitmap e_59_hide_stroke { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_59_hide_stroke", resourceCulture); } }
        internal static System.Drawing.Bitmap e_60_stop_page { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_60_stop_page", resourceCulture); } }
        internal static System.Drawing.Bitmap e_62_AppSetting { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_62_AppSetting", resourceCulture); } }
        internal static System.Drawing.Bitmap e_65_hand { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("e_65_hand", resourceCulture); } }
        internal static byte[] eraser1 { get { return (byte[])ResourceManager.GetObject("eraser1", resourceCulture); } }
        internal static System.Drawing.Bitmap s_11_range { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_11_range", resourceCulture); } }
        internal static System.Drawing.Bitmap s_12_pen { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_12_pen", resourceCulture); } }
        internal static System.Drawing.Bitmap s_13_marker { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_13_marker", resourceCulture); } }
        internal static System.Drawing.Bitmap s_14_eraser { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_14_eraser", resourceCulture); } }
        internal static System.Drawing.Bitmap s_15_figure { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_15_figure", resourceCulture); } }
        internal static System.Drawing.Bitmap s_16_circle_blank { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_16_circle_blank", resourceCulture); } }
        internal static System.Drawing.Bitmap s_17_circle { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_17_circle", resourceCulture); } }
        internal static System.Drawing.Bitmap s_18_triangle_blank { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_18_triangle_blank", resourceCulture); } }
        internal static System.Drawing.Bitmap s_19_triangle { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_19_triangle", resourceCulture); } }
        internal static System.Drawing.Bitmap s_20_square_blank { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_20_square_blank", resourceCulture); } }
        internal static System.Drawing.Bitmap s_21_square { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_21_square", resourceCulture); } }
        internal static System.Drawing.Bitmap s_22_arrow { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_22_arrow", resourceCulture); } }
        internal static System.Drawing.Bitmap s_23_double_headed_arrow { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_23_double_headed_arrow", resourceCulture); } }
        internal static System.Drawing.Bitmap s_24_straight_line { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_24_straight_line", resourceCulture); } }
        internal static System.Drawing.Bitmap s_25_picture { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_25_picture", resourceCulture); } }
        internal static System.Drawing.Bitmap s_26_line { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_26_line", resourceCulture); } }
        internal static System.Drawing.Bitmap s_27_solid_line { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_27_solid_line", resourceCulture); } }
        internal static System.Drawing.Bitmap s_28_dotted_line { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_28_dotted_line", resourceCulture); } }
        internal static System.Drawing.Bitmap s_29_size_1 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_29_size_1", resourceCulture); } }
        internal static System.Drawing.Bitmap s_30_size_2 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_30_size_2", resourceCulture); } }
        internal static System.Drawing.Bitmap s_31_size_3 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_31_size_3", resourceCulture); } }
        internal static System.Drawing.Bitmap s_32_size_4 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_32_size_4", resourceCulture); } }
        internal static System.Drawing.Bitmap s_33_size_5 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_33_size_5", resourceCulture); } }
        internal static System.Drawing.Bitmap s_34_color { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_34_color", resourceCulture); } }
        internal static System.Drawing.Bitmap s_35_red { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_35_red", resourceCulture); } }
        internal static System.Drawing.Bitmap s_36_blue { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_36_blue", resourceCulture); } }
        internal static System.Drawing.Bitmap s_37_yellow { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_37_yellow", resourceCulture); } }
        internal static System.Drawing.Bitmap s_38_white { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_38_white", resourceCulture); } }
        internal static System.Drawing.Bitmap s_39_black { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_39_black", resourceCulture); } }
        internal static System.Drawing.Bitmap s_42_undo { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_42_undo", resourceCulture); } }
        internal static System.Drawing.Bitmap s_43_redo { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_43_redo", resourceCulture); } }
        internal static System.Drawing.Bitmap s_44_small { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_44_small", resourceCulture); } }
        internal static System.Drawing.Bitmap s_45_big { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_45_big", resourceCulture); } }
        internal static System.Drawing.Bitmap s_46_buck_page { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_46_buck_page", resourceCulture); } }
        internal static System.Drawing.Bitmap s_47_next_page { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_47_next_page", resourceCulture); } }
        internal static System.Drawing.Bitmap s_48_add_new_page { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_48_add_new_page", resourceCulture); } }
        internal static System.Drawing.Bitmap s_49_delete { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_49_delete", resourceCulture); } }
        internal static System.Drawing.Bitmap s_50_clear { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_50_clear", resourceCulture); } }
        internal static System.Drawing.Bitmap s_51_all_clear { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_51_all_clear", resourceCulture); } }
        internal static System.Drawing.Bitmap s_52_delete_add_page { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_52_delete_add_page", resourceCulture); } }
        internal static System.Drawing.Bitmap s_53_open { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_53_open", resourceCulture); } }
        internal static System.Drawing.Bitmap s_54_save { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_54_save", resourceCulture); } }
        internal static System.Drawing.Bitmap s_55_data_save { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_55_data_save", resourceCulture); } }
        internal static System.Drawing.Bitmap s_56_pic_save { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_56_pic_save", resourceCulture); } }
        internal static System.Drawing.Bitmap s_57_all_pic_save { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_57_all_pic_save", resourceCulture); } }
        internal static System.Drawing.Bitmap s_58_Print { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_58_Print", resourceCulture); } }
        internal static System.Drawing.Bitmap s_59_hide_stroke { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_59_hide_stroke", resourceCulture); } }
        internal static System.Drawing.Bitmap s_60_stop_page { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_60_stop_page", resourceCulture); } }
        internal static System.Drawing.Bitmap s_65_hand { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("s_65_hand", resourceCulture); } }
        internal static System.Drawing.Bitmap user_color_off { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("user_color_off", resourceCulture); } }
        internal static System.Drawing.Bitmap user_color_off_white { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("user_color_off_white", resourceCulture); } }
        internal static System.Drawing.Bitmap user_color_on { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("user_color_on", resourceCulture); } }
    }
}
