/*
 * Declares the native pjsua, pjsip, pjmedia and pjlib functions and a set of C runtime and Win32
 * functions that this program calls through raw pointers. It also adds small managed helpers that
 * fill or read pj_str_t values, zero or copy memory, and wrap call control. Native calls return a
 * status where 0 means success; some wrappers pass that status on and others replace it with 1.
 * find_next_call reads and moves the class field current_call, a cursor over call slots. pjsua
 * expects pjsua_create, then the *_config_default fillers and pjsua_init, before dll_main runs
 * pjsua_start, with pjsua_destroy last.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

partial class PjsipDll
{
    /// <summary>
    /// Compares a length-counted pj_str_t with a null-terminated C string and returns zero on a
    /// match, or a negative or positive value for ordering, as strcmp does.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pj_strcmp2(pj_str_t* s1, sbyte* s2);

    /// <summary>
    /// The new transport's id is written to *p_id, and that value only means something when the
    /// return status is 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_transport_create(pjsip_transport_type_e type, pjsua_transport_config* cfg, int* p_id);

    /// <summary>
    /// Ends the whole process with the given code and does not return, so nothing after a call to
    /// it runs.
    /// </summary>
    [DllImport("api-ms-win-crt-runtime-l1-1-0.dll", EntryPoint = "exit", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    public static extern void exit(int code);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_set_snd_dev(int capture_dev, int playback_dev);

    /// <summary>
    /// Appends _Source at _Dest's terminating null, so _Dest must have room for both strings plus
    /// one terminator; "ab" plus "cd" needs 5 bytes.
    /// </summary>
    [DllImport("msvcrt.dll", EntryPoint = "strcat", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    unsafe public static extern sbyte* strcat(sbyte* _Dest, sbyte* _Source);

    /// <summary>
    /// slot is a conference bridge index, such as one obtained from pjsua_conf_add_port or
    /// pjsua_player_get_conf_port.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_conf_remove_port(int slot);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void pj_list_insert_before(void* list, void* node2);

    /// <summary>
    /// pjlib lists are circular with the head as a sentinel, so inserting just before the head
    /// places node after the current last element, which makes this an append.
    /// </summary>
    internal static unsafe void pj_list_push_back(void* list, void* node)
    {
        pj_list_insert_before(list, node);
    }

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_acc_del(int acc_id);

    /// <summary>
    /// Builds an account from transport tid's local address instead of a registrar configuration,
    /// and writes the new account id to *p_acc_id.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_acc_add_local(int tid, int set_default, int* p_acc_id);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_call_dial_dtmf(int call_id, pj_str_t* digits);

    /// <summary>
    /// Memory from a pool has no per-block free; it stays valid until the whole pool is released
    /// with pj_pool_release.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void* pj_pool_alloc(pj_pool_t* pool, uint size);

    /// <summary>
    /// Returns a pointer into _Str at the first occurrence of _SubStr, or null when it is absent;
    /// an empty _SubStr gives back _Str itself.
    /// </summary>
    unsafe internal static sbyte* strstr(sbyte* _Str, sbyte* _SubStr) {
        return crt_strstr(_Str, _SubStr);
    }

    /// <summary>
    /// Waits up to msec_timeout milliseconds for SIP and media events on the calling thread and
    /// returns how many it handled.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_handle_events(uint msec_timeout);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_media_transports_create(pjsua_transport_config* cfg);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_call_xfer_replaces(int call_id, int dest_call_id, uint options, pjsua_msg_data* msg_data);

    /// <summary>
    /// After release, every block that pj_pool_alloc handed out from this pool is invalid.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void pj_pool_release(pj_pool_t* pool);

    /// <summary>
    /// Fills cfg with library defaults, so callers can change only the fields they need before
    /// passing it to pjsua_init.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void pjsua_media_config_default(pjsua_media_config* cfg);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjmedia_session_get_info(pjmedia_session* session_, pjmedia_session_info* info);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_call_set_hold(int call_id, pjsua_msg_data* msg_data);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsip_tsx_send_msg(pjsip_transaction* tsx, pjsip_tx_data* tdata);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_buddy_add(pjsua_buddy_config* cfg, int* p_buddy_id);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void pjsua_acc_config_default(pjsua_acc_config* cfg);

    [DllImport("api-ms-win-crt-stdio-l1-1-0.dll", EntryPoint = "puts", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    unsafe public static extern int puts(sbyte* _Buffer);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_acc_set_online_status2(int acc_id, int is_online, pjrpid_element* pr);

    /// <summary>
    /// Must come after pjsua_create and before pjsua_start; the three configs are read during the
    /// call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_init(pjsua_config* ua_cfg, pjsua_logging_config* log_cfg, pjsua_media_config* media_cfg);

    /// <summary>
    /// *p_count is both input and output: on entry it gives the capacity of the array, and on
    /// return it holds the number of entries written.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_enum_codecs(pjsua_codec_info* id, uint* p_count);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern uint pj_log_get_decor();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_enum_calls(int* ids, uint* count);

    /// <summary>
    /// Tears down the whole stack, so account, call and player ids from before the call no longer
    /// refer to anything.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_destroy();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_recorder_create(pj_str_t* filename, uint enc_type, void* enc_param, int max_size, uint options, int* p_id);

    /// <summary>
    /// On success the response is placed in *p_tdata and can then be sent, for example through
    /// pjsip_tsx_send_msg.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsip_endpt_create_response(pjsip_endpoint* endpt, pjsip_rx_data* rdata, int st_code, pj_str_t* st_text, pjsip_tx_data** p_tdata);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_call_has_media(int call_id);

    /// <summary>
    /// The tone generator's memory comes from pool, so the port lives no longer than that pool.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjmedia_tonegen_create2(pj_pool_t* pool, pj_str_t* name, uint clock_rate, uint channel_count, uint samples_per_frame, uint bits_per_sample, uint options, pjmedia_port** p_port);

    /// <summary>
    /// unhold set to nonzero asks the re-INVITE to take the call off hold; dll_retrieveCall passes
    /// 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_call_reinvite(int call_id, int unhold, pjsua_msg_data* msg_data);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_buddy_subscribe_pres(int buddy_id, int subscribe);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern pjsip_endpoint* pjsip_ua_get_endpt(pjsip_module* m);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_enum_accs(int* ids, uint* count);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_transport_get_info(int id, pjsua_transport_info* info);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_set_null_snd_dev();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void pjsua_config_default(pjsua_config* cfg);

    /// <summary>
    /// init_size is the pool's first block in bytes, and the pool grows by increment bytes each
    /// time a block fills.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern pj_pool_t* pjsua_pool_create(sbyte* name, uint init_size, uint increment);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjmedia_snd_get_dev_count();

    /// <summary>
    /// index runs from 0 to pjmedia_snd_get_dev_count() - 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern pjmedia_snd_dev_info* pjmedia_snd_get_dev_info(uint index);

    /// <summary>
    /// Sends the response straight away without creating a transaction for it, so nothing is
    /// retransmitted.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsip_endpt_respond_stateless(pjsip_endpoint* endpt, pjsip_rx_data* rdata, int st_code, pj_str_t* st_text, pjsip_hdr* hdr_list, pjsip_msg_body* body);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern pjsip_endpoint* pjsua_get_pjsip_endpt();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_player_get_conf_port(int id);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_start();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_acc_get_default();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_call_is_active(int call_id);

    /// <summary>
    /// Converts from network (big-endian) byte order to host order; on a little-endian host 0x8813
    /// becomes 0x1388, which is 5000.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern ushort pj_ntohs(ushort netshort);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern pjsip_module* pjsip_ua_instance();

    /// <summary>
    /// tones points to an array of count descriptors, which are played in sequence.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjmedia_tonegen_play(pjmedia_port* port, uint count, pjmedia_tone_desc* tones, uint options);

    /// <summary>
    /// Passes on the native result, which is nonzero when pjlib knows the calling thread; a thread
    /// pjlib did not create needs pj_thread_register before other pj calls.
    /// </summary>
    internal static int dll_isThreadRegistered()
    {
        return pj_thread_is_registered();
    }

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pj_thread_register(sbyte* name, int* desc, pj_thread_t** p_thread);

    /// <summary>
    /// The returned pj_str_t points at s without copying it, so s must stay alive for as long as
    /// the result is used.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern pj_str_t pj_str(sbyte* s);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void* pjsip_msg_find_hdr_by_name(pjsip_msg* msg, pj_str_t* name, void* start);

    /// <summary>
    /// *p_index receives the bridge slot that pjsua_conf_connect and pjsua_conf_remove_port take.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_conf_add_port(pj_pool_t* pool, pjmedia_port* port, int* p_index);

    /// <summary>
    /// Writes a text dump of the call into buffer, never more than maxlen bytes, prefixing lines
    /// with indent.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_call_dump(int call_id, int with_media, sbyte* buffer, uint maxlen, sbyte* indent);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_create();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern pj_str_t* pj_strcpy(pj_str_t* dst, pj_str_t* src);

    /// <summary>
    /// With no EntryPoint, the binding uses the method name; fills _Size bytes with the low byte of
    /// _Val.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    unsafe public static extern void* memset(void* _Dst, int _Val, uint _Size);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void pjsip_generic_string_hdr_init2(pjsip_generic_string_hdr* hdr, pj_str_t* hname, pj_str_t* hvalue);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_call_xfer(int call_id, pj_str_t* dest, pjsua_msg_data* msg_data);

    /// <summary>
    /// Copies at most _Count characters and pads the rest with nulls; if _Source has _Count or more
    /// characters, no terminator is written.
    /// </summary>
    [DllImport("pjsip.dll", EntryPoint = "_impl_strncpy", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    unsafe public static extern sbyte* strncpy(sbyte* _Dest, sbyte* _Source, uint _Count);

    /// <summary>
    /// code is a SIP status such as 180 for ringing or 200 to accept the call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_call_answer(int call_id, uint code, pj_str_t* reason, pjsua_msg_data* msg_data);

    /// <summary>
    /// Valid call ids run from 0 to this value minus 1, and find_next_call scans exactly that
    /// range.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern uint pjsua_call_get_max_count();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pj_thread_is_registered();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_acc_set_online_status(int acc_id, int is_online);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_call_hangup(int call_id, uint code, pj_str_t* reason, pjsua_msg_data* msg_data);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void pj_strcat2(pj_str_t* dst, sbyte* src);

    /// <summary>
    /// A priority of 0 disables the codec, and higher values are offered earlier in the SDP.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_codec_set_priority(pj_str_t* codec_id, byte priority);

    /// <summary>
    /// Audio flows one way, from source to sink, so two-way audio needs a second call with the
    /// slots swapped.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_conf_connect(int source, int sink);

    /// <summary>
    /// Returns 0 when p_sz parses as a SIP URL.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_verify_sip_url(sbyte* p_sz);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_recorder_get_conf_port(int id);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_buddy_del(int buddy_id);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_buddy_get_info(int buddy_id, pjsua_buddy_info* info);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void pjsua_logging_config_default(pjsua_logging_config* cfg);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void pjsip_endpt_cancel_timer(pjsip_endpoint* endpt, pj_timer_entry* entry);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_call_get_info(int call_id, pjsua_call_info* info);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsip_method_cmp(pjsip_method* m1, pjsip_method* m2);

    /// <summary>
    /// entry must stay in place until it fires or is passed to pjsip_endpt_cancel_timer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsip_endpt_schedule_timer(pjsip_endpoint* endpt, pj_timer_entry* entry, pj_time_val* delay);

    /// <summary>
    /// Points str at s and records its length without copying characters, then returns str so the
    /// call can be nested; "abc" gives length 3, and null gives a null pointer with length 0.
    /// </summary>
    internal static unsafe pj_str_t* pj_cstr(pj_str_t* str, sbyte* s)
    {
        *(sbyte**)str = s;
        int length;
        if (s != null)
        {
            // strlen counts bytes up to the terminator and returns an unsigned value, which is
            // cast to int here.
            length = (int)strlen(s);
        }
        else
        {
            length = 0;
        }
        *(int*)((sbyte**)str + 1) = length;
        return str;
    }

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void pjsua_buddy_config_default(pjsua_buddy_config* cfg);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_im_send(int acc_id, pj_str_t* to, pj_str_t* mime_type, pj_str_t* content, pjsua_msg_data* msg_data, void* user_data);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_call_send_im(int call_id, pj_str_t* mime_type, pj_str_t* content, pjsua_msg_data* msg_data, void* user_data);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern sbyte* pj_get_version();

    /// <summary>
    /// Reads the pointer field of pj_str_t; since the length is stored separately, the bytes it
    /// points at need not end in a null.
    /// </summary>
    internal static unsafe sbyte* pj_strbuf(pj_str_t* str)
    {
        return *(sbyte**)str;
    }

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_acc_get_info(int acc_id, pjsua_acc_info* info);

    /// <summary>
    /// Prints the header into buf and returns the number of bytes written, or -1 when len is too
    /// small.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsip_hdr_print_on(void* hdr, sbyte* buf, uint len);

    [DllImport("msvcrt.dll", EntryPoint = "strstr", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    unsafe public static extern sbyte* crt_strstr(sbyte* _Str, sbyte* _SubStr);

    /// <summary>
    /// Sets up the empty header list and fields so that headers can then be pushed onto it, for
    /// example with pj_list_push_back.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void pjsua_msg_data_init(pjsua_msg_data* msg_data);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void pj_strcat(pj_str_t* dst, pj_str_t* src);

    /// <summary>
    /// Writes size zero bytes at dst; a size of 0 writes nothing.
    /// </summary>
    internal static unsafe void pj_bzero(void* dst, uint size)
    {
        memset(dst, 0, size);
    }

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsip_endpt_register_module(pjsip_endpoint* endpt, pjsip_module* module_);

    /// <summary>
    /// Returns dst, as memcpy does; by the C rules the two regions must not overlap.
    /// </summary>
    internal static unsafe void* pj_memcpy(void* dst, void* src, uint size)
    {
        return memcpy(dst, src, size);
    }

    [DllImport("api-ms-win-crt-string-l1-1-0.dll", EntryPoint = "strlen", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    unsafe public static extern uint strlen(sbyte* _Str);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pj_log_get_level();

    /// <summary>
    /// A nonzero is_default makes this the account that pjsua_acc_get_default returns.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_acc_add(pjsua_acc_config* cfg, int is_default, int* p_acc_id);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void pjsua_transport_config_default(pjsua_transport_config* cfg);

    /// <summary>
    /// Copies src into pool memory and adds a terminator, so the result's pointer can also be used
    /// as a C string.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern pj_str_t* pj_strdup2_with_null(pj_pool_t* pool, pj_str_t* dst, sbyte* src);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_call_get_conf_port(int call_id);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjmedia_port_destroy(pjmedia_port* port);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_call_send_request(int call_id, pj_str_t* method, pjsua_msg_data* msg_data);

    /// <summary>
    /// The player id that comes back is used with pjsua_player_get_conf_port and, through
    /// dll_releaseWav, with pjsua_player_destroy.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_player_create(pj_str_t* filename, uint options, int* p_id);

    /// <summary>
    /// *p_call_id receives a slot id from 0 to pjsua_call_get_max_count() - 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_call_make_call(int acc_id, pj_str_t* dst_uri, uint options, void* user_data, pjsua_msg_data* msg_data, int* p_call_id);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern void pjsua_perror(sbyte* sender, sbyte* title, int status);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void pj_log_set_decor(uint decoration);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    unsafe public static extern void* memcpy(void* _Destination, void* _Source, uint _Size);

    /// <summary>
    /// Blocks from this malloc must be returned with the free declared below, which comes from the
    /// same runtime.
    /// </summary>
    [DllImport("api-ms-win-crt-heap-l1-1-0.dll", EntryPoint = "malloc", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    unsafe public static extern void* malloc(uint _Size);

    [DllImport("api-ms-win-crt-heap-l1-1-0.dll", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    unsafe public static extern void free(void* _Memory);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int pjsua_player_destroy(int id);

    /// <summary>
    /// Blocks the calling thread; it uses StdCall, the Win32 convention, unlike the Cdecl C runtime
    /// entries above.
    /// </summary>
    [DllImport("api-ms-win-core-synch-l1-2-0.dll", EntryPoint = "Sleep", CallingConvention = CallingConvention.StdCall, PreserveSig = true, SetLastError = true)]
    public static extern void Sleep(uint milliseconds);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    unsafe public static extern int pjsua_player_get_port(int id, pjmedia_port** p_port);

    /// <summary>
    /// Moves the cursor current_call round-robin to the next active call slot and returns 1, or
    /// sets current_call to -1 and returns 0 when no slot is active. Call slots run from 0 to
    /// pjsua_call_get_max_count() - 1.
    /// </summary>
    internal static int find_next_call()
    {
        int max = (int)pjsua_call_get_max_count();

        // Slots after the current one are searched first. With max 4, current_call at 1 and slots 0
        // and 3 active, this loop picks 3. When current_call is -1, this loop covers every slot
        // from 0.
        for (int i = current_call + 1; i < max; i++)
        {
            if (pjsua_call_is_active(i) != 0)
            {
                current_call = i;
                return 1;
            }
        }

        // Wraps round to the low slots. With max 4, current_call at 2 and only slot 0 active, the
        // first loop finds nothing and this one picks 0.
        for (int i = 0; i < current_call; i++)
        {
            if (pjsua_call_is_active(i) != 0)
            {
                current_call = i;
                return 1;
            }
        }

        // The current slot itself is never picked, so if it is the only active call, the cursor
        // drops to -1 and 0 is returned.
        current_call = -1;
        return 0;
    }

    /// <summary>
    /// U1 marshals the bool as one byte; the result is true only when the native destroy returns
    /// status 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dll_releaseWav(int playerId)
    {
        return pjsua_player_destroy(playerId) == 0;
    }

    /// <summary>
    /// The int code is cast to uint, so -1 would become 4294967295; the answer status is not passed
    /// on, and the method returns 1 regardless.
    /// </summary>
    internal static unsafe int dll_answerCall(int callId, int code)
    {
        pjsua_call_answer(callId, (uint)code, null, null);
        return 1;
    }

    /// <summary>
    /// Returns 1 whatever status pjsua_call_set_hold reports.
    /// </summary>
    internal static unsafe int dll_holdCall(int callId)
    {
        pjsua_call_set_hold(callId, null);
        return 1;
    }

    /// <summary>
    /// Takes a held call back by sending a re-INVITE with unhold set to 1.
    /// </summary>
    internal static unsafe int dll_retrieveCall(int callId)
    {
        pjsua_call_reinvite(callId, 1, null);
        return 1;
    }

    /// <summary>
    /// Passes on the native status, which is 0 when the buddy was removed.
    /// </summary>
    internal static int dll_removeBuddy(int buddyId)
    {
        return pjsua_buddy_del(buddyId);
    }

    /// <summary>
    /// Expects pjsua_create and pjsua_init to have run; on a nonzero start status it tears the app
    /// down with app_destroy and returns that same status.
    /// </summary>
    internal static int dll_main()
    {
        int status = pjsua_start();
        if (status != 0)
        {
            app_destroy();
            return status;
        }

        return 0;
    }
}
