-- 1.14.1.1
-- The repository schema on PostgreSQL, in the form the PostgreSQL connector and the connector base
-- call it: schema version and interfaces, system settings, protocol and audit, object types and
-- properties, users with their authorization objects, permissions and roles.

create table sobjstore (name varchar(50) primary key, version varchar(50), stamp timestamp default now());
insert into sobjstore (name, version) values ('Schema Version', '1.14.1.1');

-- The interfaces: name (major.minor), the version tag the engine's procedure names end with, and whether their procedures are made.
create table sversion (name varchar(20) primary key, description varchar(200), generated boolean not null default false,
    idversion varchar(36) not null default upper(gen_random_uuid()::text), version varchar(10));
insert into sversion (name, description, generated, version) values ('1.14', 'Repository interface 1.14', true, '1E');

-- The sign-on settings (the SsoSetting object type's data table; its procedures are made below).
create table osetting (idsetting varchar(36) primary key, ssoguid varchar(36) not null, tickettimeout integer, name varchar(200), description varchar(200),
    passwordminimumlength integer, passwordmaximumlength integer, passwordlifetime integer, passwordmaximumhistorysize integer, maximumbadlogins integer,
    maximumrepeatedchars integer, passwordcasesensitive integer, uselowerchar integer, userupperchar integer, usenumberchar integer, usespecialchar integer,
    allownameaspassword integer, disablepasswordpolicy integer, stamptime timestamp, stampstatus integer not null default 0, stampactor varchar(36),
    stampversion integer not null default 0, stampcomment varchar(2000), isstatic boolean not null default false, isinitial boolean not null default false, ucparentid varchar(36));
insert into osetting values (upper(gen_random_uuid()::text), upper(gen_random_uuid()::text), 1440, 'Repository', null, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, now(), 0, null, 1);

-- The link to the repository that holds this repository's sign-on data (none: it holds its own).
create table sssolink (idssolink varchar(36) primary key, iddbtype varchar(36), connectionstring varchar(2000), idrepository varchar(36));

create table sobjsetting (idobjsetting varchar(36) primary key, value varchar(2000));
insert into sobjsetting (idobjsetting, value) values ('B53370CC-A2E3-4374-A93D-13ED07BAAC2C', '30');
insert into sobjsetting (idobjsetting, value) values ('9C3B143A-2995-45E3-BE2F-EC5C3B8D26CD', '0');

create table sprotocol (idprotocol varchar(36) primary key, action varchar(200), module varchar(50), "user" varchar(36), time timestamp not null default now(), status varchar(2000));

create table saudit (idaudit varchar(36) primary key, type integer, application integer, "user" varchar(200), process varchar(200), time timestamp, message varchar(2000));

create sequence sauditex_idauditex_seq;
create table sauditex (idauditex bigint primary key default nextval('sauditex_idauditex_seq'),
    machine varchar(200), ipaddress varchar(50), winuser varchar(200), repuser varchar(200), stamptime timestamp,
    application varchar(36), process varchar(200), code integer, projectid varchar(36),
    cust1s72 varchar(72), cust2s72 varchar(72), cust3s72 varchar(72), cust1s200 varchar(200), cust2s200 varchar(200), cust3s200 varchar(200),
    cust1s500 varchar(500), cust2s500 varchar(500), cust3s500 varchar(500), cust1s2000 varchar(2000), cust2s2000 varchar(2000), cust3s2000 varchar(2000),
    custtext1 text, custtext2 text);

-- What the replication reads about the repository's tables and object types: the table sets
-- (data table and its O, H, X and Y companions, also as written) and their references, and per
-- object type its tables, key, children, references and extended properties. The data model
-- fills them with its types.
create table tableinfo (name varchar(50) primary key, nameo varchar(50), nameh varchar(50), namex varchar(50), namey varchar(50),
    namecs varchar(50), nameocs varchar(50), namehcs varchar(50), namexcs varchar(50), nameycs varchar(50));
insert into tableinfo (name, namecs) values ('CUSER', 'cuser'), ('CAUTHOBJ', 'cauthobj');
create table tablerelations (basetable varchar(50) not null, parenttable varchar(50) not null, basesubsys varchar(50), parentsubsys varchar(50),
    parentfield varchar(50), linkfield varchar(50));
create table objectinfo (idobjtype varchar(36) primary key, objname varchar(100) not null, tabname varchar(50) not null, taboname varchar(50),
    tabxname varchar(50), tabhname varchar(50), tabyname varchar(50), fieldname varchar(50) not null, objecttype varchar(50), combtable varchar(50), combfield varchar(50));
create table objectchildinfo (objname varchar(100) not null, childfieldname varchar(50) not null, childobjname varchar(100) not null, sortorder integer not null default 0);
create table objectrefinfo (objname varchar(100) not null, fieldname varchar(50) not null, reffieldname varchar(50) not null, reftablename varchar(50) not null,
    refobjname varchar(100) not null, pk varchar(1) not null default '0', isparent varchar(1) not null default '0');
create table objectextinfo (idobjtype varchar(36) not null, objname varchar(100) not null, extpropname varchar(100) not null, extpropdescription varchar(200), extfieldname varchar(50) not null);
create table objectuniqueinfo (idobjtype varchar(36) not null, objname varchar(100) not null, tablename varchar(50) not null, fieldname varchar(50) not null,
    u1 varchar(1), u2 varchar(1), u3 varchar(1));

create table sobjtype (idobjtype varchar(36) primary key, name varchar(100) not null, shortname varchar(20) not null);
create table sobjprop (idobjtype varchar(36) not null references sobjtype, name varchar(100) not null,
    islargetext boolean not null default false, isboolean boolean not null default false, isname boolean not null default false,
    iscrypted boolean not null default false, crypttype integer, primary key (idobjtype, name));

-- Users and their authorization objects (windows accounts, groups, SSO identities).
create table cauthobj (idauthobj varchar(36) primary key, name varchar(200) not null, idauthobjtype varchar(36));
create table cuser (iduser varchar(36) primary key, name varchar(200) not null unique, description varchar(200), idssotype varchar(36), idauthobj varchar(36) references cauthobj);
create table cuserauthobj (iduser varchar(36) not null references cuser, idauthobj varchar(36) not null references cauthobj, primary key (iduser, idauthobj));
create table cregappuser (iduser varchar(36) not null references cuser, idapp varchar(36) not null, primary key (iduser, idapp));

-- Permissions, granted to authorization objects for the repository (idobject '') or for one
-- model, report or dashboard; roles of a model, report or dashboard hold permissions and are
-- assigned to authorization objects.
create table cpermission (idpermission varchar(36) primary key, idpermissiontype varchar(36), name varchar(100) not null, issso boolean not null default false);
insert into cpermission values ('9246135C-B32F-4A40-B8B3-064440312E99', 'C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F', 'UseDesigner', false);
insert into cpermission values ('3E4693EA-F603-4B5D-A95D-A51FE05022CD', 'C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F', 'UseStudio', false);
insert into cpermission values ('3234D273-283D-4BAA-ADAD-AB0D06FDF3C0', 'C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F', 'AdministerFarm', false);
insert into cpermission values ('F79BFBC2-D0A9-4968-81C1-72779697845E', 'C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F', 'AdministerCOS', false);
insert into cpermission values ('9EBB6CDB-2885-4DCE-8B88-2540B0989451', 'C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F', 'AdministerSSOLink', false);
insert into cpermission values ('3B9D9BC1-250F-4CE1-A6CC-39397D25B30E', 'C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F', 'InsertProject', false);
insert into cpermission values ('C8E8B35B-F918-4EC0-91D1-C6FD87683B62', 'C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F', 'TotalControl', false);
insert into cpermission values ('56B23709-63A4-4536-93BF-242FAA22B3F4', 'C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F', 'AdministerAudit', false);
insert into cpermission values ('C7F44F70-6686-4682-A779-25D32FECA012', 'C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F', 'AdministerLog', false);
insert into cpermission values ('7C8794F4-D25B-4A27-8456-90FCDF879AEF', 'C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F', 'ViewLog', false);
insert into cpermission values ('C02E701D-4A93-422A-B81E-8BB6A1250B50', null, 'EditPassword', true);
insert into cpermission values ('9269B6EB-DA07-4966-8B2D-DC91AA876693', null, 'LogOnAs', true);
insert into cpermission values ('62ABC862-6B5C-4174-8EDE-2CE541A2402E', null, 'AdministerSSO', true);
insert into cpermission values ('F0F37625-15B4-4F53-9E4E-8EA5BCE5AFC4', 'BC499A06-9120-40FF-A14B-30AA5A199554', 'AdministerAleaComManager', false);

create table cperm (idauthobj varchar(36) not null references cauthobj, idpermission varchar(36) not null references cpermission,
    idobject varchar(36) not null default '', primary key (idauthobj, idpermission, idobject));
-- The grants: these rows and (below, once its object type stands) the engine's ProjectOrModelUserPermission objects.
create view cgrant as select idauthobj, idpermission, idobject from cperm;
create table crole (idrole varchar(36) primary key, idobject varchar(36) not null, name varchar(200) not null);
create table crolepermission (idrole varchar(36) not null references crole, idpermission varchar(36) not null references cpermission, primary key (idrole, idpermission));
create table croleauthobj (idrole varchar(36) not null references crole, idauthobj varchar(36) not null references cauthobj, primary key (idrole, idauthobj));

create function get_utc_date() returns timestamp language sql as $$ select (now() at time zone 'utc')::timestamp $$;

-- The authorization objects of a user, or the object itself when an authorization object is given.
create function rf_user_authobjs(p_user varchar) returns setof varchar language sql stable as $$
    select idauthobj from cuserauthobj where iduser = upper(p_user)
    union select idauthobj from cauthobj where idauthobj = upper(p_user) $$;

create function rf_link_authobjs(p_user varchar, p_auths varchar) returns void language sql as $$
    insert into cuserauthobj (iduser, idauthobj)
    select p_user, upper(trim(a)) from unnest(string_to_array(p_auths, ';')) a where trim(a) <> '' $$;

create function rlf_register_user(p_user varchar, p_auths varchar, p_newid varchar, p_ssotype varchar) returns varchar language plpgsql as $$
begin
    insert into cuser (iduser, name, idssotype) values (upper(p_newid), p_user, nullif(upper(p_ssotype), '00000000-0000-0000-0000-000000000000'));
    perform rf_link_authobjs(upper(p_newid), p_auths);
    return upper(p_newid);
end $$;

create function rlf_register_sso_user(p_user varchar, p_auths varchar, p_newid varchar) returns varchar language plpgsql as $$
begin
    insert into cuser (iduser, name) values (upper(p_newid), p_user);
    perform rf_link_authobjs(upper(p_newid), p_auths);
    return upper(p_newid);
end $$;

create function rlf_register_official_user(p_user varchar, p_name varchar, p_authtype varchar, p_internaluser varchar, p_newid varchar, p_ssotype varchar, p_authtype_name varchar)
returns varchar language plpgsql as $$
begin
    insert into cauthobj (idauthobj, name, idauthobjtype) values (upper(p_newid), coalesce(p_authtype_name, p_user), upper(p_authtype));
    insert into cuser (iduser, name, idssotype, idauthobj)
    values (upper(coalesce(nullif(p_internaluser, '00000000-0000-0000-0000-000000000000'), p_newid)), p_name, nullif(upper(p_ssotype), '00000000-0000-0000-0000-000000000000'), upper(p_newid))
    on conflict (iduser) do update set idauthobj = excluded.idauthobj;
    return upper(p_newid);
end $$;

create function rlf_set_reg_app_user(p_user varchar, p_regapps varchar) returns void language sql as $$
    insert into cregappuser (iduser, idapp)
    select upper(p_user), upper(trim(a)) from unnest(string_to_array(p_regapps, ',')) a where trim(a) <> '' $$;

create function pf_has_cos_permission(p_user varchar, p_permission varchar) returns boolean language sql stable as $$
    select exists (select 1 from cperm where idpermission = upper(p_permission) and idobject = '' and idauthobj in (select rf_user_authobjs(p_user))) $$;

create function pf_has_sso_permission(p_user varchar, p_permission varchar) returns boolean language sql stable as $$
    select exists (select 1 from cperm p join cpermission d on d.idpermission = p.idpermission
                   where d.issso and p.idpermission = upper(p_permission) and p.idauthobj in (select rf_user_authobjs(p_user))) $$;

create function pf_has_model_permission(p_user varchar, p_model varchar, p_permission varchar) returns boolean language sql stable as $$
    select exists (select 1 from cgrant where idpermission = upper(p_permission) and idobject = upper(p_model) and idauthobj in (select rf_user_authobjs(p_user))) $$;

-- Permissions of a user on the repository ('') or on one object, as (type, permission) rows.
create function rf_list_permissions(p_user varchar, p_object varchar, p_permission_type varchar)
returns table (idpermissiontype varchar, idpermission varchar) language sql stable as $$
    select distinct d.idpermissiontype, d.idpermission from cgrant p join cpermission d on d.idpermission = p.idpermission
    where p.idobject = upper(p_object) and (p_permission_type is null or d.idpermissiontype = upper(p_permission_type))
      and p.idauthobj in (select rf_user_authobjs(p_user)) $$;

create function pf_list_cos_permissions(p_user varchar, p_permission_type varchar)
returns table (idpermissiontype varchar, idpermission varchar) language sql stable as $$ select * from rf_list_permissions(p_user, '', p_permission_type) $$;

create function pf_list_sso_permissions(p_user varchar)
returns table (idpermissiontype varchar, idpermission varchar) language sql stable as $$
    select distinct d.idpermissiontype, d.idpermission from cperm p join cpermission d on d.idpermission = p.idpermission
    where d.issso and p.idauthobj in (select rf_user_authobjs(p_user)) $$;

-- The actor is the user whose permissions are listed.
create function pf_list_model_permissions(p_user varchar, p_actor varchar, p_model varchar, p_permission_type varchar)
returns table (idpermissiontype varchar, idpermission varchar) language sql stable as $$ select * from rf_list_permissions(p_actor, p_model, p_permission_type) $$;

create function pf_list_report_permissions(p_user varchar, p_actor varchar, p_report varchar, p_permission_type varchar)
returns table (idpermissiontype varchar, idpermission varchar) language sql stable as $$ select * from rf_list_permissions(p_actor, p_report, p_permission_type) $$;

create function pf_list_dashboard_permissions(p_user varchar, p_actor varchar, p_dashboard varchar, p_permission_type varchar)
returns table (idpermissiontype varchar, idpermission varchar) language sql stable as $$ select * from rf_list_permissions(p_actor, p_dashboard, p_permission_type) $$;

-- The permissions of a role; without what-if only while the role is assigned to the user.
create function rf_list_role_permissions(p_user varchar, p_role varchar, p_object varchar, p_permission_type varchar, p_what_if boolean)
returns table (idpermissiontype varchar, idpermission varchar) language sql stable as $$
    select d.idpermissiontype, d.idpermission from crole r join crolepermission rp on rp.idrole = r.idrole join cpermission d on d.idpermission = rp.idpermission
    where r.idrole = upper(p_role) and (p_object is null or r.idobject = upper(p_object))
      and (p_permission_type is null or d.idpermissiontype = upper(p_permission_type))
      and (p_what_if or exists (select 1 from croleauthobj a where a.idrole = r.idrole and a.idauthobj in (select rf_user_authobjs(p_user)))) $$;

create function pf_list_model_role_permissions(p_user varchar, p_role varchar, p_permission_type varchar, p_what_if boolean)
returns table (idpermissiontype varchar, idpermission varchar) language sql stable as $$ select * from rf_list_role_permissions(p_user, p_role, null, p_permission_type, p_what_if) $$;

create function pf_list_report_role_permissions(p_user varchar, p_role varchar, p_report varchar, p_permission_type varchar, p_what_if boolean)
returns table (idpermissiontype varchar, idpermission varchar) language sql stable as $$ select * from rf_list_role_permissions(p_user, p_role, p_report, p_permission_type, p_what_if) $$;

create function pf_list_dashboard_role_permissions(p_user varchar, p_role varchar, p_dashboard varchar, p_permission_type varchar, p_what_if boolean)
returns table (idpermissiontype varchar, idpermission varchar) language sql stable as $$ select * from rf_list_role_permissions(p_user, p_role, p_dashboard, p_permission_type, p_what_if) $$;

-- The roles of a model assigned to a user or authorization object, as (model, role) rows.
create function rf_list_model_roles(p_user varchar, p_model varchar)
returns table (idobject varchar, idrole varchar) language sql stable as $$
    select distinct r.idobject, r.idrole from crole r join croleauthobj a on a.idrole = r.idrole
    where r.idobject = upper(p_model) and a.idauthobj in (select rf_user_authobjs(p_user)) $$;

-- The roles holding a permission of the given type (mode 0), or every role (other modes).
create function rf_get_role_perm_mappings(p_mode integer, p_permission_type varchar, p_user varchar)
returns table (idrole varchar) language sql stable as $$
    select distinct rp.idrole from crolepermission rp join cpermission d on d.idpermission = rp.idpermission
    where p_mode <> 0 or d.idpermissiontype = upper(p_permission_type) $$;

create function sf_protocol_action(p_idprotocol varchar, p_group varchar, p_module varchar, p_user varchar, p_description varchar) returns void language sql as $$
    insert into sprotocol (idprotocol, action, module, "user", time, status) values (upper(p_idprotocol), p_group, p_module, upper(p_user), get_utc_date(), p_description) $$;

create function sf_create_sp_version(p_version varchar) returns void language sql as $$
    insert into sversion (name, description, generated) values (p_version, 'Repository interface ' || p_version, true)
    on conflict (name) do update set generated = true $$;

create function sf_delete_sp_version(p_version varchar) returns void language sql as $$
    update sversion set generated = false where name = p_version $$;

-- Sets every sequence of the schema past the highest key its table holds (after rows were copied in).
create function sf_reinit_sequences() returns void language sql as $$
    select setval('sauditex_idauditex_seq', coalesce((select max(idauditex) from sauditex), 0) + 1, false) $$;

-- Booking numbers of an application booking store, by year, booking type, periods and scenario.
create table abookingnumber (idapplicationbookingstore varchar(36) not null, year numeric not null, idapplicationbookingtype varchar(36) not null,
    periods varchar(200) not null default '', scenario varchar(200) not null default '', value numeric not null,
    primary key (idapplicationbookingstore, year, idapplicationbookingtype, periods, scenario));

create function rdf_set_booking_number(p_idapplicationbookingstore varchar, p_year numeric, p_idapplicationbookingtype varchar, p_periods varchar, p_scenario varchar, p_value numeric)
returns void language sql as $$
    insert into abookingnumber values (upper(p_idapplicationbookingstore), p_year, upper(p_idapplicationbookingtype), coalesce(p_periods, ''), coalesce(p_scenario, ''), p_value)
    on conflict (idapplicationbookingstore, year, idapplicationbookingtype, periods, scenario) do update set value = excluded.value $$;

-- Counts the number on and returns it; the first number of a new key is 1.
create function rdf_get_booking_number(p_idapplicationbookingstore varchar, p_year numeric, p_idapplicationbookingtype varchar, p_periods varchar, p_scenario varchar)
returns integer language sql as $$
    insert into abookingnumber values (upper(p_idapplicationbookingstore), p_year, upper(p_idapplicationbookingtype), coalesce(p_periods, ''), coalesce(p_scenario, ''), 1)
    on conflict (idapplicationbookingstore, year, idapplicationbookingtype, periods, scenario) do update set value = abookingnumber.value + 1
    returning value::integer $$;

-- Objects marked initial (historical or released, or modified at least once) and static objects.
create table sobjinitial (idobject varchar(36) primary key, idobjtype varchar(36) not null);
create table sobjstatic (idobject varchar(36) primary key, idobjtype varchar(36) not null);

create function rdf_change_initial_flag(p_idobject varchar, p_idobjtype varchar, p_unset boolean) returns void language plpgsql as $$
begin
    delete from sobjinitial where idobject = upper(p_idobject);
    if not p_unset then
        insert into sobjinitial (idobject, idobjtype) values (upper(p_idobject), upper(p_idobjtype));
    end if;
end $$;

create function rdf_change_static_flag(p_idobject varchar, p_idobjtype varchar, p_unset boolean) returns void language plpgsql as $$
begin
    delete from sobjstatic where idobject = upper(p_idobject);
    if not p_unset then
        insert into sobjstatic (idobject, idobjtype) values (upper(p_idobject), upper(p_idobjtype));
    end if;
end $$;

-- Locks the tables of the named object types until the calling transaction ends.
create function rdf_lock_tables(p_object_types varchar) returns void language plpgsql as $$
declare
    t varchar;
begin
    for t in select distinct tabname from objectinfo
             where upper(objname) in (select upper(trim(a)) from unnest(string_to_array(p_object_types, ',')) a) loop
        execute format('lock table %I in share row exclusive mode', t);
    end loop;
end $$;

-- The engine's object types. Each has a data table 'o' || shortname in the engine's row layout (its key 'id' ||
-- shortname, the properties, the eight system columns, then the lazy properties; the views data table || 'v' and
-- history table || 'v' show the key as Id, as the engine reads a row), a history table (data table || 'h') of its
-- checked-in versions and an object table (data table || 'o') of its keys, registered for the replication in
-- tableinfo and objectinfo, and the procedures the engine calls by <code><shortname><interface tag>:
-- sw select by a where clause (@@ marks a column), sa insert, sc update, so check out, si check in,
-- su undo check-out, sd delete and undelete, ss the history stamps of an object, sh one version of it.
-- StampStatus: 0 checked in, 1 deleted, 2 checked out, 3 inserted; StampActor holds the user who changed it.
-- A sign-on user or group is an authorization object too (p_authorization): its insert adds it to cauthobj.
create function rdf_raise(p_proc varchar, p_err integer, p_user varchar) returns void language plpgsql as $$
begin
    raise exception '<DBErr Proc="%" Err="%"><Proc Name="User" Val="%"/></DBErr>', p_proc, p_err, coalesce(p_user, '');
end $$;

create function rdf_object_type(p_idobjtype varchar, p_name varchar, p_shortname varchar, p_columns varchar, p_lazy varchar default null, p_key varchar default null,
    p_authorization boolean default false)
returns void language plpgsql as $f$
declare
    t varchar := 'o' || lower(p_shortname);
    s varchar := lower(p_shortname) || (select lower(version) from sversion where generated order by name desc limit 1);
    params varchar := '';
    cols varchar := '';
    vals varchar := '';
    sets varchar := '';
    lazy boolean := false;
    k varchar := coalesce(p_key, 'id' || lower(p_shortname));
    cl varchar := '';
    c record;
begin
    if p_columns is not null then
        execute format('create table %I (%I varchar(36) primary key, %s, stamptime timestamp, stampstatus integer not null default 0, stampactor varchar(36), '
            'stampversion integer not null default 0, stampcomment varchar(2000), isstatic boolean not null default false, isinitial boolean not null default false, '
            'ucparentid varchar(36)%s)', t, k, p_columns, coalesce(', ' || p_lazy, ''));
    end if;
    execute format('create table %I (like %I, primary key (%I, stampversion))', t || 'h', t, k);
    execute format('create table %I (%I varchar(36) primary key)', t || 'o', k);
    insert into sobjtype (idobjtype, name, shortname) values (upper(p_idobjtype), p_name, p_shortname);
    insert into tableinfo (name, nameo, nameh, namecs, nameocs, namehcs) values (upper(t), upper(t || 'o'), upper(t || 'h'), t, t || 'o', t || 'h');
    insert into objectinfo (idobjtype, objname, tabname, taboname, tabhname, fieldname, objecttype) values (upper(p_idobjtype), p_name, t, t || 'o', t || 'h', k, p_name);
    for c in select column_name::varchar as name, data_type::varchar as type from information_schema.columns
             where table_schema = current_schema() and table_name = t order by ordinal_position loop
        if c.name = 'ucparentid' then lazy := true; end if;
        if c.name <> k then cl := cl || ', ' || quote_ident(c.name); end if;
        continue when c.name in ('stamptime', 'stampstatus', 'stampactor', 'stampversion', 'stampcomment', 'isstatic', 'isinitial', 'ucparentid');
        params := params || format('p_%s %s default null, ', case when c.name = k then 'id' else c.name end,
            case c.type when 'timestamp without time zone' then 'timestamptz' when 'text' then 'text' when 'integer' then 'integer' when 'boolean' then 'boolean' when 'bytea' then 'bytea' else 'varchar' end);
        cols := cols || format('%I, ', c.name);
        vals := vals || format('p_%s, ', case when c.name = k then 'id' else c.name end);
        if c.name <> k then
            sets := sets || format(case when lazy then '%1$I = case when p_update_lazy_properties then p_%1$s else %1$I end, ' else '%1$I = p_%1$s, ' end, c.name);
        end if;
        if c.type = 'text' then
            insert into sobjprop (idobjtype, name, islargetext) values (upper(p_idobjtype), c.name, true);
        end if;
    end loop;

    -- The rows as the engine reads them: the key as Id.
    execute format('create view %I as select %I as id%s from %I', t || 'v', k, cl, t);
    execute format('create view %I as select %I as id%s from %I', t || 'hv', k, cl, t || 'h');

    execute format($x$create function %I(p_querydef varchar default '', p_with_lazy_fields integer default 0, p_return_type integer default 0)
        returns setof %I language plpgsql stable as $b$ begin
        return query execute 'select * from %I where ' || coalesce(nullif(trim(replace(p_querydef, '@@', '')), ''), 'true') || ' order by 1';
        end $b$ $x$, 'sw' || s, t || 'v', t || 'v');

    execute format($x$create function %1$I(%2$s p_create_uniquename boolean default false, p_user varchar default null, p_immediate_checkin boolean default false)
        returns setof %10$I language plpgsql as $b$ begin
        insert into %9$I (%7$I) values (p_id);
        insert into %3$I (%4$s stamptime, stampstatus, stampactor, stampversion)
        values (%5$s get_utc_date(), case when p_immediate_checkin then 0 else 3 end, upper(p_user), case when p_immediate_checkin then 1 else 0 end);
        if p_immediate_checkin then insert into %6$I select * from %3$I where %7$I = p_id; end if;
        if %8$L then insert into cauthobj (idauthobj, name) select %7$I, name from %3$I where %7$I = p_id; end if;
        return query select * from %10$I where id = p_id;
        end $b$ $x$, 'sa' || s, params, t, cols, vals, t || 'h', k, p_authorization, t || 'o', t || 'v');

    execute format($x$create function %1$I(%2$s p_create_uniquename boolean default false, p_update_lazy_properties boolean default false, p_user varchar default null)
        returns setof %6$I language plpgsql as $b$ begin
        if not exists (select 1 from %3$I where %5$I = p_id and stampstatus in (2, 3) and stampactor = upper(p_user)) then
            perform rdf_raise(%1$L, 16, p_user);
        end if;
        update %3$I set %4$s stamptime = get_utc_date() where %5$I = p_id;
        return query select * from %6$I where id = p_id;
        end $b$ $x$, 'sc' || s, params, t, sets, k, t || 'v');

    execute format($x$create function %1$I(p_id varchar, p_recursive boolean default false, p_silent boolean default false, p_user varchar default null)
        returns table (id varchar, stamptime timestamp, idobjtype varchar) language plpgsql as $b$ #variable_conflict use_column
        begin
        if exists (select 1 from %2$I where %3$I = upper(p_id) and stampstatus in (1, 2, 3) and stampactor <> upper(p_user)) then
            perform rdf_raise(%1$L, 37, p_user);
        end if;
        update %2$I set stampstatus = 2, stampactor = upper(p_user), stamptime = get_utc_date() where %3$I = upper(p_id) and stampstatus = 0;
        return query select %3$I, %2$I.stamptime, %4$L::varchar from %2$I where %3$I = upper(p_id);
        end $b$ $x$, 'so' || s, t, k, upper(p_idobjtype));

    execute format($x$create function %1$I(p_id varchar, p_recursive boolean default false, p_comment varchar default null, p_user varchar default null)
        returns table (id varchar, stamptime timestamp, idobjtype varchar) language plpgsql as $b$ #variable_conflict use_column
        begin
        if not exists (select 1 from %2$I where %3$I = upper(p_id) and stampstatus in (1, 2, 3) and stampactor = upper(p_user)) then
            perform rdf_raise(%1$L, 16, p_user);
        end if;
        return query select %3$I, get_utc_date(), %5$L::varchar from %2$I where %3$I = upper(p_id);
        delete from %2$I where %3$I = upper(p_id) and stampstatus = 1;
        update %2$I set stampstatus = 0, stampversion = stampversion + 1, stampcomment = p_comment, stamptime = get_utc_date() where %3$I = upper(p_id);
        insert into %4$I select * from %2$I where %3$I = upper(p_id);
        end $b$ $x$, 'si' || s, t, k, t || 'h', upper(p_idobjtype));

    execute format($x$create function %1$I(p_id varchar, p_recursive boolean default false, p_user varchar default null)
        returns table (id varchar, stamptime timestamp, idobjtype varchar) language plpgsql as $b$ #variable_conflict use_column
        begin
        if not exists (select 1 from %2$I where %3$I = upper(p_id) and stampstatus in (1, 2) and stampactor = upper(p_user)) then
            perform rdf_raise(%1$L, 16, p_user);
        end if;
        delete from %2$I where %3$I = upper(p_id);
        insert into %2$I select * from %4$I where %3$I = upper(p_id) order by stampversion desc limit 1;
        return query select %3$I, %2$I.stamptime, %5$L::varchar from %2$I where %3$I = upper(p_id);
        end $b$ $x$, 'su' || s, t, k, t || 'h', upper(p_idobjtype));

    execute format($x$create function %1$I(p_id varchar, p_recursive boolean default false, p_silent boolean default false, p_parent_operation varchar default '',
        p_undelete boolean default false, p_user varchar default null)
        returns table (id varchar, stamptime timestamp, idobjtype varchar) language plpgsql as $b$ #variable_conflict use_column
        begin
        if exists (select 1 from %2$I where %3$I = upper(p_id) and stampstatus in (1, 2, 3) and stampactor <> upper(p_user)) then
            perform rdf_raise(%1$L, 37, p_user);
        end if;
        update %2$I set stampstatus = case when not p_undelete then 1 when stampversion > 0 then 0 else 3 end, stampactor = upper(p_user), stamptime = get_utc_date()
        where %3$I = upper(p_id) and stampstatus <> case when p_undelete then 0 else 1 end;
        return query select %3$I, %2$I.stamptime, %4$L::varchar from %2$I where %3$I = upper(p_id);
        end $b$ $x$, 'sd' || s, t, k, upper(p_idobjtype));

    execute format($x$create function %1$I(p_id varchar) returns table (id varchar, stamptime timestamp, stampstatus integer, stampactor varchar, stampversion integer, stampcomment varchar)
        language sql stable as $b$ select %3$I, stamptime, stampstatus, stampactor, stampversion, stampcomment from %2$I where %3$I = upper(p_id) order by stampversion $b$ $x$,
        'ss' || s, t || 'h', k);

    execute format($x$create function %1$I(p_id varchar, p_version integer) returns setof %2$I language sql stable as $b$
        select * from %2$I where id = upper(p_id) and stampversion = p_version $b$ $x$, 'sh' || s, t || 'hv');
end $f$;

select rdf_object_type('4597f63d-9484-4943-8da2-c183c6c5ec06', 'SsoSetting', 'Setting', null, null, 'idsetting');
select rdf_object_type('b4769ab8-6f13-42c6-a5c6-6ff40f17cd63', 'SsoManualUser', 'SsoUser',
    'name varchar(50) not null, description varchar(200), password varchar(2000), passworddate timestamp, forcepasswordchange integer default 0, '
    'passwordlifetimecheckdisabled integer default 0, accountdisabled integer default 0, badlogincount integer default 0, culture varchar(20), validity varchar(500), usersecurity varchar(500)',
    'passwordhistory text', null, true);
select rdf_object_type('f4a59fd6-62b6-4cc3-8ff6-1a05706fc17b', 'SsoManualGroup', 'SsoGroup',
    'name varchar(50) not null, description varchar(200), idparentmanualgroup varchar(36), accountdisabled integer default 0, validity varchar(500)', null, null, true);
select rdf_object_type('4219f15a-d834-444e-b6b1-7c28b2d34481', 'SsoManualUserManualGroup', 'SsoUserGroup', 'idmanualuser varchar(36) not null, idmanualgroup varchar(36) not null');
-- The registered SSO providers (per database interface) with the authorization object types they bring, and
-- the users and groups of a provider that are members of the repository.
select rdf_object_type('a64b59b6-8015-4f1d-a04c-7d0cb4a60fab', 'SsoProviderEntry', 'SsoProvider',
    'ssotype varchar(36) not null, path varchar(500) not null, version varchar(30) not null, parameter text, information bytea not null, idversion varchar(36) not null', 'assembly bytea');
select rdf_object_type('ab602114-3ab3-4001-8088-3c4f1954d78b', 'AuthorizationObjectType', 'AuthObjType',
    'name varchar(50) not null, description varchar(200), enum integer not null, ssotype varchar(36), type integer not null');
select rdf_object_type('abd8db1a-ecc4-449e-9c69-f21fae92644e', 'SsoCustomUser', 'SsoCustUser',
    'name varchar(255) not null, description varchar(200), identifier varchar(255) not null, ssotype varchar(36) not null, accountdisabled integer default 0, validity varchar(500)', null, null, true);
select rdf_object_type('9e4e2da6-7621-450e-b9f7-5b9d80b3b266', 'SsoCustomGroup', 'SsoCustGroup',
    'name varchar(255) not null, description varchar(200), original varchar(200), identifier varchar(255) not null, ssotype varchar(36) not null, accountdisabled integer default 0, '
    'validity varchar(500)', null, null, true);
select rdf_object_type('284f65ef-053e-40d5-94a3-09f9f190815a', 'SsoCustomUserManualGroup', 'SsoCustUserGroup', 'idcustomuser varchar(36) not null, idmanualgroup varchar(36) not null');
select rdf_object_type('db144d6c-68e9-46ef-88da-102fc9ee8ca3', 'SsoCustomGroupManualGroup', 'SsoCustGroupGroup', 'idcustomgroup varchar(36) not null, idmanualgroup varchar(36) not null');
select rdf_object_type('db40315f-8f7a-474d-aafb-41c9dde2a258', 'Project', 'Project',
    'name varchar(50) not null, description varchar(200), upgradeversion integer default 0, idprojectstatustype varchar(36)');
select rdf_object_type('a0501b9f-0cc7-421d-b9a9-3abf99f47f5a', 'ProjectOrModelUserPermission', 'ProjUserPerm',
    'idpermission varchar(36) not null, idauthorizationobject varchar(36) not null, idprojectormodel varchar(36) not null');
create or replace view cgrant as select idauthobj, idpermission, idobject from cperm
    union all select idauthorizationobject, idpermission, idprojectormodel from oprojuserperm where stampstatus <> 1;
select rdf_object_type('a0dbd1b8-79ea-4383-bd7f-6466ba27d719', 'DashboardCatalog', 'DashCatalog',
    'idproject varchar(36) not null, name varchar(50) not null, description varchar(200), upgradeversion integer default 0, idprojectcontent varchar(36), '
    'projectcontentstate integer default 0, isprojectcontentprotected integer default 0');

-- The authorization objects as the engine reads them (an object type over cauthobj).
create view oauthobj as select idauthobj as id, idauthobjtype as idauthorizationobjecttype, name, null::varchar(200) as description, name as identity,
    1 as active, 0 as addedbylogon, null::timestamp as stamptime, 0 as stampstatus, null::varchar(36) as stampactor, 1 as stampversion,
    null::varchar(2000) as stampcomment, false as isstatic, false as isinitial, null::varchar(36) as ucparentid from cauthobj;
select rdf_object_type('52c8b414-3572-4bf3-b6f0-072eb6435907', 'AuthorizationObject', 'AuthObj', null, null, 'id');

-- The system user (static: no password policy), with no password until the installation sets one; it is its own
-- authorization object.
insert into ossouser (idssouser, name, passworddate, passwordlifetimecheckdisabled, stamptime, stampstatus, stampversion)
    values ('FE4B3AAD-6E53-49EE-B6FF-B5329AD8D8B6', 'System', now(), 1, now(), 0, 1);
insert into ossouserh select * from ossouser;
insert into ossousero select idssouser from ossouser;
insert into osettingo select idsetting from osetting;
insert into cauthobj (idauthobj, name) values ('FE4B3AAD-6E53-49EE-B6FF-B5329AD8D8B6', 'System');
insert into cperm (idauthobj, idpermission) select 'FE4B3AAD-6E53-49EE-B6FF-B5329AD8D8B6', idpermission from cpermission;
insert into sobjstatic (idobject, idobjtype) values ('FE4B3AAD-6E53-49EE-B6FF-B5329AD8D8B6', 'B4769AB8-6F13-42C6-A5C6-6FF40F17CD63');
