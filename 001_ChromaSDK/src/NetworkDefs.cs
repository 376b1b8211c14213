/*
 * Builds a numeric schema for network messages: each message type and each attribute gets a number
 * from one of two static counters, and Init fills the public static id fields by registering every
 * type and attribute in a fixed order. AddMessageType stores a MessageDecl in gMessageDecls.
 * AddAttribute records an AttrDecl both in that message's own attrs map and in the global
 * gAttrDecls map, so the message must be registered first. Because ids come only from call order,
 * adding, moving or removing a registration changes the number of every later one. One block of
 * message ids in Init is assigned as fixed constants and never registered.
 */
using System.Collections.Generic;
using UnityEngine;

public class NetworkDefs : MonoBehaviour {

    /// <summary>
    /// <see cref="MessageDecl"/>
    /// </summary>
    public class MessageDecl
    {
        /// <summary>
        /// Name passed to AddMessageType; GetMessageName returns it.
        /// </summary>
        public string name;

        /// <summary>
        /// Keyed by attribute id. It holds the same AttrDecl objects as gAttrDecls, and each
        /// attribute lands in the map of the one message it was added to.
        /// </summary>
        public Dictionary<uint, AttrDecl> attrs;
    }

    /// <summary>
    /// Attribute declaration.
    /// </summary>
    public class AttrDecl
    {
        /// <summary>
        /// Taken from the global attribute counter, so it is unique across all messages, not just
        /// within one. For example, the first attribute of spawn_prefab gets 4 because
        /// object_update already used 0 to 3.
        /// </summary>
        public uint id;

        public string name;

        /// <summary>
        /// Value type the attribute carries, one of AttrType.
        /// </summary>
        public AttrType type;

    }

    /// <summary>
    /// Enum enumerating all possible attribute types.
    /// </summary>
    public enum AttrType
    {
        BOOL,
        INT,
        STRING,
        FLOAT,
        DOUBLE,
        VEC2,
        VEC3,
        VEC4,
        QUAT,
        ARRAY_DATA,
        DATA
    }

    /// <summary>
    /// Character state ids sent over the network; each equals the state's index in CharStates.states.
    /// </summary>
    public enum CHAR_STATE { MOVE, ROLL, SHOOTING, CHARGE, BLOCK, HIT, STUMBLE, HARMLESS, DYING, ULTIMATE }
    
    

    //maps for faster attribute and message id's lookup
    public static Dictionary<uint, MessageDecl> gMessageDecls;

    /// <summary>
    /// Every attribute of every message, keyed by its global id. The first AddAttribute call
    /// creates it.
    /// </summary>
    public static Dictionary<uint, AttrDecl> gAttrDecls;

    //message counter, starts from 100
    private static uint gMessageDeclsCounter = 100;

    //attribute count id
    private static uint gAttrDeclsCounter = 0;

    //dynamic ID (first one can also be an offsetted value)
    public static uint MESSAGE_ID;

    //main message sent by server in each frame containing object update
    public static uint MESSAGE_OBJECT_UPDATE ;

    //used when server need to spawn object
    public static uint MESSAGE_SPAWN_PREFAB;

    //special messages
    public static uint MESSAGE_QUESTION ;
    public static uint MESSAGE_ANSWER;

    //special messages
    public static uint MESSAGE_EVENT;

    //LATENCY
    public static uint MESSAGE_LATENCY_UDP;
    public static uint MESSAGE_LATENCY_UDP_REPLY;
    public static uint MESSAGE_LATENCY_TCP;
    public static uint MESSAGE_LATENCY_TCP_REPLY;

    public static uint MESSAGE_SERVER_LATENCY;

    public static uint MESSAGE_SERVER_CLIENT_READY;

    public static uint MESSAGE_SERVER_READY_TIMEOUT;

    public static uint MESSAGE_PLAYERS_CONNECTED;

    public static uint MESSAGE_OBSTACLE_LIST;

    public static uint MESSAGE_OBSTACLE_HIT;
    public static uint MESSAGE_OBSTACLE_DIE;
    public static uint MESSAGE_OBSTACLE_REVIVE;
    public static uint MESSAGE_OBSTACLE_UNREGISTER;

    public static uint MESSAGE_PUPSPAWNER_LIST;
    public static uint MESSAGE_PUPSPAWNER_PREPARE_SPAWN;
    public static uint MESSAGE_PUPSPAWNER_SPAWN;
    public static uint MESSAGE_PUP_CATCH;

    public static uint MESSAGE_SERVER_TIME;

    public static uint MESSAGE_READY_FOR_NEXT_ROUND;

    public static uint MESSAGE_ARENA_EVENT;

    public static uint MESSAGE_STREAMER_EVENT;

    public static uint MESSAGE_SERVER_START_COUNTDOWN_READY;

    public static uint MESSAGE_SERVER_LOG;

    public static uint MESSAGE_OBJECT_UPDATE_DATA;

    public static int BASE_TCP_MESSAGE = 128;

    

    /// <summary>
    /// ARRAY OF UPDATED OBJECTS
    /// </summary>
    public static uint UPDATE_OWNER_ID;
    public static uint UPDATE_REMOTE_TIME;
    public static uint REMOTE_SERVER_TIME;
    public static uint UPDATE_OBJECTS;

    /// <summary>
    /// SPAWN OBJECTS PREFAB
    /// </summary>
    public static uint SPAWN_PREFAB_NAME;
    public static uint SPAWN_POS;
    public static uint SPAWN_QUAT;
    public static uint SPAWN_SCALE;

    /// <summary>
    /// QUESTION
    /// </summary>
    public static uint QUESTION_ID;
    public static uint QUESTION_TYPE;

    /// <summary>
    /// ANSWER
    /// </summary>
    public static uint ANSWER_ID;
    public static uint ANSWER_TYPE;

    /// <summary>
    /// OBJECT
    /// </summary>
    public static uint OBJECT_NETWORK_ID;
    public static uint OBJECT_POS;
    public static uint OBJECT_ORI;
    public static uint OBJECT_VELOCITY;

    /// <summary>
    /// CHARACTER
    /// </summary>
    public static uint CHARACTER_MOVE_INPUT;
    public static uint CHARACTER_STATE;
    public static uint CHARACTER_HP;
    public static uint CHARACTER_ROLL_CD;
    public static uint CHARACTER_CHARGING1;
    public static uint CHARACTER_CHARGING2;
    public static uint CHARACTER_BLOCK;
    public static uint CHARACTER_STAMINA;
    public static uint CHARACTER_STANCE;
    public static uint CHARACTER_STATUS;

    /// <summary>
    /// WEAPON
    /// </summary>
    public static uint WEAPON_NAME;
    public static uint WEAPON_COOLDOWN;
    public static uint WEAPON_TARGET_NAME;
    public static uint WEAPON_IMPACT_SPEED;
    public static uint WEAPON_HEADSHOT;
    public static uint WEAPON_DAMAGE;
    public static uint FORCE_BLOCK;
    public static uint WEAPON_DAMAGE_TYPE;
    public static uint HIT_FROM_COLLISION;
    public static uint HIT_SERVER_TIME;
    public static uint HIT_POSITION;
    public static uint HIT_RADIUS;
    public static uint DAMAGE_ID;
    public static uint REPORTER_ID;
    public static uint CURRENT_CHARACTER_HP;
    public static uint SPECIAL_DATA;
    public static uint TRIGGER_ANIMS;

    /// <summary>
    /// CHARACTER_ID
    /// </summary>
    public static uint CHARACTER_ID;

    /// <summary>
    /// EVENT
    /// </summary>
    public static uint EVENT_NAME;
    public static uint EVENT_DELAY;

    /// <summary>
    /// LATENCY
    /// </summary>
    public static uint LATENCY_TIME;

    public static uint LATENCY_TIME_REPLY;

    public static uint ANSWER_CONTINUE_READY_STATE;

    public static uint STREAMER_MESSAGE_TYPE;
    public static uint STREAMER_MESSAGE_EXTRA_DATA;
    public static uint STREAMER_MESSAGE_OBJECT_ID;


    /// <summary>
    /// Creates new message and returns it's ID, which points to [gMessageDecls]
    /// </summary>
    /// <param name="msg_name"></param>
    /// <returns></returns>
    public static uint AddMessageType( string msg_name)
    {
        var new_msg = new MessageDecl();
        new_msg.name = msg_name;
        new_msg.attrs = new Dictionary<uint, AttrDecl>();

        // Created on first use so that the first registration needs no separate setup step.
        if(gMessageDecls == null)
        {
            gMessageDecls = new Dictionary<uint, MessageDecl>();
        }

        // Stores the message under the current counter, then increments it and returns counter-1u,
        // the id just used. The first call stores under 100, returns 100 and leaves the counter at
        // 101.
        gMessageDecls[NetworkDefs.gMessageDeclsCounter] = new_msg;

        NetworkDefs.gMessageDeclsCounter++;
        return NetworkDefs.gMessageDeclsCounter-1u;
    }

    /// <summary>
    /// Registers an attribute under msg_type and returns its global id. msg_type must be an id
    /// returned by AddMessageType, and gMessageDecls must already exist, because the lookup below
    /// indexes it directly.
    /// </summary>
    public static uint AddAttribute(uint msg_type, string attr_name, NetworkDefs.AttrType type)
    {
        AttrDecl new_attr = new AttrDecl();
        new_attr.id = gAttrDeclsCounter;
        new_attr.name = attr_name;
        new_attr.type = type;

        // Runs before gAttrDecls is touched and before the counter moves, so if this lookup throws
        // for an unknown msg_type, neither the counter nor gAttrDecls changes.
        gMessageDecls[msg_type].attrs[new_attr.id] = new_attr;

        if(gAttrDecls == null)
        {
            gAttrDecls = new Dictionary<uint, AttrDecl>();
        }

        gAttrDecls[new_attr.id] = new_attr;

        gAttrDeclsCounter++;

        return new_attr.id;
    }

    /// <summary>
    /// Only ids returned by AddMessageType are keys here. The fixed ids 512 to 529 set in Init are
    /// not, so the indexer throws KeyNotFoundException for them.
    /// </summary>
    public static string GetMessageName(uint msg_type)
    {
        return gMessageDecls[msg_type].name;
    }

    /// <summary>
    /// Must run before any id field is read, since until then every field is 0. The counters are
    /// static and never reset, so a second call registers everything again under new ids, starting
    /// at message 111, and overwrites the fields. After one call, the message types get 100 to 110
    /// in registration order, from object_update to streamer_message.
    /// </summary>
    public static void Init()
    {

        // Registered first, so object_update is type 100 and its four attributes get ids 0 to 3.
        MESSAGE_OBJECT_UPDATE = AddMessageType("object_update");
        UPDATE_OWNER_ID = AddAttribute(MESSAGE_OBJECT_UPDATE, "owner_id", AttrType.INT);
        UPDATE_REMOTE_TIME = AddAttribute(MESSAGE_OBJECT_UPDATE, "remote_time", AttrType.FLOAT);
        REMOTE_SERVER_TIME = AddAttribute(MESSAGE_OBJECT_UPDATE, "remote_server_time", AttrType.DOUBLE);        
        UPDATE_OBJECTS = AddAttribute(MESSAGE_OBJECT_UPDATE, "objects", AttrType.ARRAY_DATA);

        MESSAGE_SPAWN_PREFAB = AddMessageType("spawn_prefab");
        SPAWN_PREFAB_NAME = AddAttribute(MESSAGE_SPAWN_PREFAB, "prefab_name", AttrType.STRING);
        SPAWN_POS = AddAttribute(MESSAGE_SPAWN_PREFAB, "pos", AttrType.VEC3);
        SPAWN_QUAT = AddAttribute(MESSAGE_SPAWN_PREFAB, "quat", AttrType.QUAT);
        SPAWN_SCALE = AddAttribute(MESSAGE_SPAWN_PREFAB, "scale", AttrType.VEC3);

        MESSAGE_QUESTION = AddMessageType("question");
        QUESTION_ID = AddAttribute(MESSAGE_QUESTION, "id", AttrType.INT);
        QUESTION_TYPE = AddAttribute(MESSAGE_QUESTION, "type", AttrType.STRING);


        MESSAGE_ANSWER = AddMessageType("answer");
        ANSWER_ID = AddAttribute(MESSAGE_ANSWER, "id", AttrType.INT);
        ANSWER_TYPE = AddAttribute(MESSAGE_ANSWER, "type", AttrType.STRING);

        // Type 104. Its own attributes take ids 12 to 15, and the character attributes that follow
        // continue from there.
        MESSAGE_OBJECT_UPDATE_DATA = AddMessageType("object_update_data");
        OBJECT_NETWORK_ID = AddAttribute(MESSAGE_OBJECT_UPDATE_DATA, "network_id", AttrType.STRING);
        OBJECT_POS = AddAttribute(MESSAGE_OBJECT_UPDATE_DATA, "pos", AttrType.VEC3);
        OBJECT_ORI = AddAttribute(MESSAGE_OBJECT_UPDATE_DATA, "ori", AttrType.QUAT);
        OBJECT_VELOCITY = AddAttribute(MESSAGE_OBJECT_UPDATE_DATA, "velocity", AttrType.VEC2);

        // Character attributes are registered on object_update_data and continue its numbering:
        // character_move_input gets 16, right after velocity's 15, up to character_status at 25.
        CHARACTER_MOVE_INPUT = AddAttribute(MESSAGE_OBJECT_UPDATE_DATA, "character_move_input", AttrType.VEC2);
        CHARACTER_STATE = AddAttribute(MESSAGE_OBJECT_UPDATE_DATA, "character_state", AttrType.INT);
        CHARACTER_HP = AddAttribute(MESSAGE_OBJECT_UPDATE_DATA, "character_hp", AttrType.FLOAT);
        CHARACTER_ROLL_CD = AddAttribute(MESSAGE_OBJECT_UPDATE_DATA, "character_roll_cd", AttrType.FLOAT);
        CHARACTER_CHARGING1 = AddAttribute(MESSAGE_OBJECT_UPDATE_DATA, "character_charging1", AttrType.FLOAT);
        CHARACTER_CHARGING2 = AddAttribute(MESSAGE_OBJECT_UPDATE_DATA, "character_charging2", AttrType.FLOAT);
        CHARACTER_BLOCK = AddAttribute(MESSAGE_OBJECT_UPDATE_DATA, "character_block", AttrType.INT);
        CHARACTER_STAMINA = AddAttribute(MESSAGE_OBJECT_UPDATE_DATA, "character_stamina", AttrType.FLOAT);
        CHARACTER_STANCE = AddAttribute(MESSAGE_OBJECT_UPDATE_DATA, "character_stance", AttrType.INT);
        CHARACTER_STATUS = AddAttribute(MESSAGE_OBJECT_UPDATE_DATA, "character_status", AttrType.INT);

        // Type 105. name gets 26 and delay gets 27.
        MESSAGE_EVENT = AddMessageType("event");
        EVENT_NAME = AddAttribute(MESSAGE_EVENT, "name", AttrType.STRING);
        EVENT_DELAY = AddAttribute(MESSAGE_EVENT, "delay", AttrType.FLOAT);

        // Weapon, hit, damage and character id attributes all belong to the event message and take
        // ids 28 through 45 in this order.
        WEAPON_NAME = AddAttribute(MESSAGE_EVENT, "weapon_name", AttrType.STRING);
        WEAPON_COOLDOWN = AddAttribute(MESSAGE_EVENT, "weapon_cooldown", AttrType.FLOAT);
        WEAPON_TARGET_NAME = AddAttribute(MESSAGE_EVENT, "weapon_target_name", AttrType.STRING);
        WEAPON_IMPACT_SPEED = AddAttribute(MESSAGE_EVENT, "weapon_impact_speed", AttrType.VEC2);
        WEAPON_HEADSHOT = AddAttribute(MESSAGE_EVENT, "weapon_headshot", AttrType.BOOL);
        WEAPON_DAMAGE = AddAttribute(MESSAGE_EVENT, "weapon_damage", AttrType.FLOAT);
        FORCE_BLOCK = AddAttribute(MESSAGE_EVENT, "force_block", AttrType.BOOL);
        WEAPON_DAMAGE_TYPE = AddAttribute(MESSAGE_EVENT, "weapon_damage_type", AttrType.INT);
        HIT_FROM_COLLISION = AddAttribute(MESSAGE_EVENT, "hit_from_collision", AttrType.BOOL);
        HIT_SERVER_TIME = AddAttribute(MESSAGE_EVENT, "hit_server_time", AttrType.DOUBLE);
        HIT_POSITION = AddAttribute(MESSAGE_EVENT, "hit_position", AttrType.VEC3);
        HIT_RADIUS = AddAttribute(MESSAGE_EVENT, "hit_position", AttrType.FLOAT);
        DAMAGE_ID = AddAttribute(MESSAGE_EVENT, "damage_id", AttrType.INT);
        REPORTER_ID = AddAttribute(MESSAGE_EVENT, "reporter_id", AttrType.INT);
        CURRENT_CHARACTER_HP = AddAttribute(MESSAGE_EVENT, "current_character_hp", AttrType.INT);
        SPECIAL_DATA = AddAttribute(MESSAGE_EVENT, "special_data", AttrType.STRING);
        TRIGGER_ANIMS = AddAttribute(MESSAGE_EVENT, "trigger_animations", AttrType.BOOL);

        CHARACTER_ID = AddAttribute(MESSAGE_EVENT, "character_id", AttrType.STRING);

        // latency_udp is type 106 with time as attribute 46; latency_udp_reply is 107 with time as
        // 47.
        MESSAGE_LATENCY_UDP = AddMessageType("latency_udp");
        LATENCY_TIME = AddAttribute(MESSAGE_LATENCY_UDP, "time", AttrType.FLOAT);
        MESSAGE_LATENCY_UDP_REPLY = AddMessageType("latency_udp_reply");
        LATENCY_TIME_REPLY = AddAttribute(MESSAGE_LATENCY_UDP_REPLY, "time", AttrType.FLOAT);

        // These two types get ids 108 and 109 and have no attributes.
        MESSAGE_LATENCY_TCP = AddMessageType("latency_tcp");
        MESSAGE_LATENCY_TCP_REPLY = AddMessageType("latency_tcp_reply");

        // Plain constants, not registered, so gMessageDecls has no entry for them. They stay clear
        // of counter-assigned ids unless more than 412 types are registered, since 100 + 412 =
        // 512.
        MESSAGE_SERVER_LATENCY = 512;
        MESSAGE_SERVER_CLIENT_READY = 513;
        MESSAGE_SERVER_READY_TIMEOUT = 514;
        MESSAGE_PLAYERS_CONNECTED = 515;
        MESSAGE_OBSTACLE_LIST = 516;
        MESSAGE_OBSTACLE_HIT = 517;
        MESSAGE_OBSTACLE_DIE = 518;
        MESSAGE_OBSTACLE_REVIVE = 519;
        MESSAGE_PUPSPAWNER_LIST = 520;
        MESSAGE_PUPSPAWNER_PREPARE_SPAWN = 521;
        MESSAGE_PUPSPAWNER_SPAWN = 522;
        MESSAGE_PUP_CATCH = 523;
        MESSAGE_SERVER_TIME = 524;
        MESSAGE_READY_FOR_NEXT_ROUND = 525;
        MESSAGE_ARENA_EVENT = 526;
        MESSAGE_OBSTACLE_UNREGISTER = 527;
        MESSAGE_SERVER_START_COUNTDOWN_READY = 528;
        MESSAGE_SERVER_LOG = 529;

        // Added to question after all other registrations above, so it gets attribute id 48
        // instead of following question's ids 8 and 9.
        ANSWER_CONTINUE_READY_STATE = AddAttribute(MESSAGE_QUESTION, "ready_state", AttrType.INT);

        // MESSAGE_ID receives an attribute id on the event message, 49. streamer_message is then
        // registered as type 110, and its three attributes get 50, 51 and 52.
        MESSAGE_ID = AddAttribute(MESSAGE_EVENT, "message_id", AttrType.INT);
        MESSAGE_STREAMER_EVENT = AddMessageType("streamer_message");
        STREAMER_MESSAGE_TYPE = AddAttribute(MESSAGE_STREAMER_EVENT, "streamer_event_type", AttrType.STRING);
        STREAMER_MESSAGE_EXTRA_DATA = AddAttribute(MESSAGE_STREAMER_EVENT, "streamer_event_spawn", AttrType.STRING);
        STREAMER_MESSAGE_OBJECT_ID = AddAttribute(MESSAGE_STREAMER_EVENT, "streamer_event_object_id", AttrType.INT);

    }
}
